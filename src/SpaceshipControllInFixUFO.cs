/*
 * Handles the spaceship's arrival. StartFliesIn plays the entry sound. FliesInComplete shows the
 * rope hidden in Start, plays RocketIdleAni and tells the child panda to fly out.
 */
using UnityEngine;

public class SpaceshipControllInFixUFO : MonoBehaviour 
{
	[SerializeField]
	Renderer ropeRender;
	PandaInFixUFO panda;
	// Use this for initialization
	void Start () 
	{
		panda = GetComponentInChildren<PandaInFixUFO>();
		ropeRender.enabled = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}


	void StartFliesIn() 
	{
		EvsaTecHelper.PlayOneShot("event:/SFX/ufo/ufoshipcomein");
	}

	void FliesInComplete()
	{
		ropeRender.enabled = true;
		animation.Play("RocketIdleAni");
		panda.FliesOutOfSpaceship();
	}
}
