/*
 * Runs the ship's arrival and departure at the gas station. Two seconds after Start it adds the
 * fly-in logic and an Animation component to the shared spaceship. It registers the three clips
 * under the names that logic plays, and fades the ship's particles from 1 to 0 over the fly-in.
 * Leaving makes the panda say goodbye. PandaInShip then hides the panda and rope and plays FlyOut.
 */
using UnityEngine;

public class SpaceshipInGasStation : MonoBehaviour {

	[SerializeField]
	private AnimationClip FlyInAni;
	[SerializeField]
	private AnimationClip FloatingAni;
	[SerializeField]
	private AnimationClip FlyOutAni;
	[SerializeField]
	private PandaInStation zenletix;
	[SerializeField]
	private Renderer ropeRender;

	private SpaceshipFlyInLogic flyInLogic;


	void Start () {
		Invoke("SpaceFliesIn",2);
	}
	
	void Update () {
	
	}

	void SpaceFliesIn(){

		flyInLogic = Spaceship.spaceship.gameObject.AddComponent<SpaceshipFlyInLogic>();
		// The panda is assigned before the fly-in starts, since the landing handler uses it.
		flyInLogic.AssignPanda(zenletix);
		Animation anim = Spaceship.spaceship.gameObject.AddComponent<Animation>();
		LeanTween.value(gameObject,SetParticlePower,1,0,FlyInAni.length);
		// These names must match the strings passed to animation.Play in SpaceshipFlyInLogic and
		// PandaInShip.
		anim.AddClip(FlyInAni,"FlyIn");
		anim.AddClip(FloatingAni,"Floating");
		anim.AddClip(FlyOutAni,"FlyOut");
		flyInLogic.SpaceShipFlyIn();
	}

	void SetParticlePower(float power){
		Spaceship.spaceship.SetParticlePower(power);
	}

	// before fliesout, check if there a gas nozzle
	public void SpaceShipFliesOut(){

		Nozzle nozzle = GetComponentInChildren<Nozzle>();
		if (nozzle!=null) {
			// Pretends a drag began with no drag object: the light change is skipped and a locked
			// nozzle starts its delayed unlock. Liquid is then turned off directly.
			nozzle.OnDragStart(null);
			nozzle.pump.TurnLiquidOff();
		}

		GetPandaIn();
		Spaceship.spaceship.CloseGasHoleDoor();

	}

	void GetPandaIn(){
		zenletix.SayGoodBye();
	}

	public void PandaInShip(){
		zenletix.gameObject.SetActive(false);
		ropeRender.enabled = false;
		Spaceship.spaceship.animation.Play("FlyOut");
		EvsaTecHelper.PlayOneShot("event:/SFX/gasStation/gasRocketLandAndLeave");
	}
}
