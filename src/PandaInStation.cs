/*
 * Drives the panda and raccoon characters during a gas-station visit. FlyOutOfRocket plays the
 * panda's fly-out clip on its legacy Animation. FliesOutFinished then has the raccoon greet and
 * starts its mouse-following look. SayGoodBye triggers both farewell animations and voice lines,
 * and BackToShipFinished hands control back to the ship so it can fly off.
 */
using UnityEngine;

public class PandaInStation : MonoBehaviour {

	[SerializeField]
	private GameObject pandaModel;
	[SerializeField]
	private GameObject ropeEnd;
	[SerializeField]
	private SpaceshipInGasStation spaceShip;
	[SerializeField]
	private Animator panda,racoon;

	private UltimateRopeLink[] ropeLink;

	void Start () {
		ropeLink = GetComponentsInChildren<UltimateRopeLink>();
	}
	
	void Update () {
	
	}

	public void FlyOutOfRocket(){
		animation.Play("PandaFliesOut");
	}

	void FliesOutFinished(){
		racoon.SetTrigger("Hello");
		EvsaTecHelper.PlayOneShot("event:/VO/gasVO/racoonHello");
		GetComponentInChildren<LookController>().StartLookAtMouse();
	}

	public void SayGoodBye(){
		panda.SetTrigger("SayBye");
		racoon.SetTrigger("Bye");
		EvsaTecHelper.PlayOneShot("event:/VO/gasVO/racoonBye");
		EvsaTecHelper.PlayOneShot("event:/VO/globalVO/zenletix/drpGoodbye");
	}

	void StartFlying(){
		// Re-parents the rope end to this object's parent so it stops following the panda's own
		// transform.
		ropeEnd.GetComponent<Transform>().parent = GetComponent<Transform>().parent;
	}

	void PlayGasExtendHose(){
		EvsaTecHelper.PlayOneShot("event:/SFX/gasStation/gasExtendHose");
	}

	void BackToShipFinished(){
		spaceShip.PandaInShip();
	}


}
