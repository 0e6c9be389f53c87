/*
 * Plays the spaceship's arrival and departure clips on its legacy Animation component. After
 * landing it floats and releases the panda, then opens the gas hole. After the fly-out it loads
 * the hub scene. AssignPanda must be called before the landing finishes.
 */
using UnityEngine;

public class SpaceshipFlyInLogic : MonoBehaviour {

	private PandaInStation panda;

	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
	
	}

	public void SpaceShipFlyIn(){
		animation.Play("FlyIn");
		EvsaTecHelper.PlayOneShot("event:/SFX/gasStation/gasRocketLandAndLeave");

	}

	void SpaceShipFlyInFinished(){
		animation.Play("Floating");
		panda.FlyOutOfRocket();
		Spaceship.spaceship.OpenGasHoleDoor();
		// The gas hole's collider is only turned on after landing, so the nozzle's raycast cannot
		// find the hole before that.
		GetComponentInChildren<GasHole>().collider.enabled = true;
	}

	public void AssignPanda(PandaInStation target){
		panda = target;
	}

	void SpaceShipFlyOutFinished(){
		SpaceLoader.LoadScene(SceneType.Hub);
	}

    void OnDestroy()
    {

    }


}
