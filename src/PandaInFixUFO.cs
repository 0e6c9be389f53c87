/*
 * Runs the panda's part of the UFO repair scene. FliesOutOfSpaceship detaches the panda and plays
 * its fly-out. FliesOutFinished then waves, cues the ET animator and starts a reminder timer.
 * WaveFinished enables the tool box's current tool and starts a floating idle sound. A touch, or
 * 30 s without one after the timer starts, replays the ClickPanda wave.
 */
using UnityEngine;

public class PandaInFixUFO : MonoBehaviour {

	Animator pandaAni;
	[SerializeField]
	Animator etAnimator;
	ToolBox toolBox;
	EvsaTecEvent floatIdleEvent;
	private UnityInputDetectorBehaviour input;
	bool startCountHiTime = false;
	float countTime;

	int nullToMove = Animator.StringToHash("NullToMove");
	int moveToIdle = Animator.StringToHash("MoveToIdle");
	int idleToWave= Animator.StringToHash("IdleToWave");
	int idleToLaugh = Animator.StringToHash("IdleToLaugh");
	// Use this for initialization
	void Start () 
	{
		pandaAni = GetComponent<Animator>();
		toolBox = GetComponentInChildren<ToolBox>();
		input = GetComponent<UnityInputDetectorBehaviour>();
		input.OnTouch += HandleOnTouch;
	}

	void HandleOnTouch (UnityInputDetectorTouch touch)
	{
		// The collider stays off so repeated taps cannot retrigger the wave; only EnableCollider
		// turns it back on.
		collider.enabled = false;
		pandaAni.SetTrigger ("ClickPanda");
		EvsaTecHelper.PlayOneShot("event:/VO/feedAliensVO/3D_animal_panda_pandaWave_Aliens");
		// Resetting countTime means a touch postpones the automatic wave by a full 30 s.
		countTime = Time.time;
	}

	void EnableCollider ()
	{
		collider.enabled = true;
	}

	void Update ()
	{
		// The reminder runs only after FliesOutFinished sets startCountHiTime. For example, a
		// fly-out ending at t=10 waves again at about t=40 unless a touch resets the time.
		if (startCountHiTime && Time.time - countTime > 30) 
		{
			collider.enabled = false;
			pandaAni.SetTrigger ("ClickPanda");
			EvsaTecHelper.PlayOneShot("event:/VO/feedAliensVO/3D_animal_panda_pandaWave_Aliens");
			countTime = Time.time;
		}
	}

	void FliesOutFinished ()
	{
		pandaAni.SetTrigger(idleToWave);
		EvsaTecHelper.PlayOneShot("event:/VO/ufoRepairVO/3D_ani_panda@FloatWaveWithTool");
		EvsaTecHelper.PlayOneShot("event:/VO/ufoRepairVO/3D_animal_et_cryIdlelookup");
		etAnimator.SetTrigger ("PandaArrive");
		startCountHiTime = true;
		countTime = Time.time;
	}

	void WaveFinished ()
	{
		toolBox.EnableCurrentCollider();
		floatIdleEvent = EvsaTecHelper.GetEvent("event:/VO/ufoRepairVO/3D_ani_panda@FloatIdleWithTool", true);
		floatIdleEvent.Start();
	}

	void OnDestroy ()
	{
		// floatIdleEvent is created only in WaveFinished, so it is null if that never ran.
		if(floatIdleEvent != null)
		{
			floatIdleEvent.StopAndReleaseEvent(FMOD.Studio.STOP_MODE.IMMEDIATE);
		}

		input.OnTouch -= HandleOnTouch;
	}

	public void FliesOutOfSpaceship()
	{
		// The panda is found as a child of the spaceship, and unparenting stops later spaceship
		// movement from carrying it along.
		transform.parent = null;
		animation.Play("PandaFliesOut");
		pandaAni.SetTrigger(nullToMove);
		EvsaTecHelper.PlayOneShot("event:/SFX/ufo/ufopandacome");
	}
}
