/*
 * Runs one alien's transformed state, its timers, and the sounds and visibility changes tied to
 * its animation. TransformDone starts two clocks. Every ten seconds, the first has a one-in-two
 * chance to raise RestIdleStartEvent and set the "RestIdle" trigger. The second sets "TimeRecover"
 * after ten seconds. ChangeToNormalStart stops both clocks. The transform, rest-idle and
 * change-to-normal methods raise events for a listener such as VariantETController.
 */
using UnityEngine;


public class VariantAlien : MonoBehaviour
{
	/// <summary>
	/// Time of the last rest-idle roll, so Update rolls once every ten seconds.
	/// </summary>
	private float timeManager;
	private bool timeRecovery;
	private float recoveryStartTime;
	private bool restIdleEnabled;
	private EvsaTecEvent heliEvent;
	
	public delegate void VariantAlienEvent ();
	public event VariantAlienEvent TransformFinished;
	public event VariantAlienEvent RestIdleStartEvent;
	public event VariantAlienEvent RestIdleFinishedEvent;
	public event VariantAlienEvent ChangeToNormalStartEvent;
	public event VariantAlienEvent ChangeToNormalDoneEvent;
	
	[SerializeField]
	private Transform model;
	
	[SerializeField]
	private Transform scarf;
	
	[SerializeField]
	private Projector shadowAni;
	
	
	
	// Use this for initialization
	void Start ()
	{
		// The helicopter event is kept so PlayHeliSound and StopHeliSound can reuse it and
		// OnDestroy can release it.
		heliEvent = EvsaTecHelper.GetEvent ("event:/SFX/feed/feedALienHeli", true);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (restIdleEnabled == true) {
			if (Time.time - timeManager > 10) {//如果超过十秒就进入休息动作
				// Random.Range over floats includes both ends, so a value above 0.5 occurs in
				// about half the rolls.
				float randomValue = Random.Range (0.0f, 1.0f);
				if (randomValue > 0.5f) {
					if (RestIdleStartEvent != null) {
						RestIdleStartEvent ();
					}
					GetComponent <Animator> ().SetTrigger ("RestIdle");
				}
				// The clock resets whether or not the roll succeeded, so a failed roll waits
				// another ten seconds.
				timeManager = Time.time;
			}
		}
		if (timeRecovery == true) {
			// Once past ten seconds, the trigger is set every frame until DisableTimeRecovery or
			// ChangeToNormalStart clears timeRecovery.
			if (Time.time - recoveryStartTime > 10) {
				GetComponent <Animator> ().SetTrigger ("TimeRecover");
			}
		}
	}
	
	public void DisableTimeRecovery ()
	{
		timeRecovery = false;
	}
	
	private void EnableRestIdle ()
	{
		restIdleEnabled = true;
		timeManager = Time.time;
	}
	
	public void DisableRestIdle2 ()
	{
		restIdleEnabled = false;
	}
	
	private void ShowBodyAndHideScarf ()
	{
		scarf.gameObject.SetActive (false);
		Show ();
	}
	
	private void RestIdleFinished ()
	{
		if (RestIdleFinishedEvent != null) {
			RestIdleFinishedEvent ();
		}
	}
	
	private void Hide ()
	{
		model.gameObject.SetActive (false);
	}
	
	private void Show ()
	{
		model.gameObject.SetActive (true);
	}
	
	private void ShowScarf ()
	{
		scarf.gameObject.SetActive (true);
	}
	
	private void PlayEyePopSound ()
	{
		EvsaTecHelper.PlayOneShot ("event:/SFX/feed/feedEyePop");
	}
	
	private void PlayShrinkShortSound ()
	{
		EvsaTecHelper.PlayOneShot ("event:/SFX/feed/feedAlienShrinkShort");
	}
	
	private void PlayShrinkLongSound ()
	{
		EvsaTecHelper.PlayOneShot ("event:/SFX/feed/feedAlienShrinkLong");
	}
	
	private void PlayExpandShortSound ()
	{
		EvsaTecHelper.PlayOneShot ("event:/SFX/feed/feedAlienExpandShort");
	}
	
	private void PlayExpandLongSound ()
	{
		EvsaTecHelper.PlayOneShot ("event:/SFX/feed/feedAlienExpandLong");
	}
	
	private void PlayLargeEyeImpactSingleSound ()
	{
		EvsaTecHelper.PlayOneShot ("event:/SFX/feed/feedAlienLargeEyeImpactSingle");
	}
	
	private void PlayPlantGrowLongSound ()
	{
		EvsaTecHelper.PlayOneShot ("event:/SFX/feed/feedALienPlantGrowLong");
	}
	
	private void PlayPlantGrowShortSound ()
	{
		EvsaTecHelper.PlayOneShot ("event:/SFX/feed/feedALienPlantGrowShort");
	}
	
	private void PlayLandSound ()
	{
		EvsaTecHelper.PlayOneShot ("event:/SFX/feed/feedFootstepsIndividualNoLoop");
	}
	
	private void PlayHeliSound ()
	{
		heliEvent.Start ();
	}
	
	private void PlayLeftLong ()
	{
		EvsaTecHelper.PlayOneShot ("event:/VO/feedAliensVO/LeftAlienLong");
	}
	
	private void PlayLeftShort ()
	{
		EvsaTecHelper.PlayOneShot ("event:/VO/feedAliensVO/LeftAlienShort");
	}
	
	private void PlayRightLong ()
	{
		EvsaTecHelper.PlayOneShot ("event:/VO/feedAliensVO/RightAlienLong");
	}
	
	private void PlayRightShort ()
	{
		EvsaTecHelper.PlayOneShot ("event:/VO/feedAliensVO/RightAlienShort");
	}
	
	private void StopHeliSound ()
	{
		heliEvent.Stop (FMOD.Studio.STOP_MODE.IMMEDIATE);
	}
	
	private void OnDestroy ()
	{
		heliEvent.ReleaseEvent ();
	}
	
	private void TransformDone ()
	{
		EnableRestIdle ();
		// Recovery is timed from the end of the transform.
		timeRecovery = true;
		recoveryStartTime = Time.time;
		if (TransformFinished != null) {
			TransformFinished ();
		}
	}
	
	private void ChangeToNormalStart ()
	{
		timeRecovery = false;
		// Clearing both flags stops Update from firing rest idles or recovery during the change
		// back.
		restIdleEnabled = false;
		if (ChangeToNormalStartEvent != null) {
			ChangeToNormalStartEvent ();
		}
	}
	
	private void PlayShadowBackAni ()
	{
		// LeanTween calls ChangeTheFieldOfView by name with values running from 45 to 90 over 1.5
		// seconds, which widens the shadow projector.
		LeanTween.value (gameObject, "ChangeTheFieldOfView", 45.0f, 90.0f, 1.5f);
	}
	
	//用于收回动画时的视角变动
	private void ChangeTheFieldOfView (float value)
	{
		shadowAni.fieldOfView = value;
	}
	
	private void ChangeToNormalDone ()
	{
		// Sets the projector back to 45, the starting value of the widening tween.
		if (shadowAni != null) {
			shadowAni.fieldOfView = 45.0f;
		}
		if (ChangeToNormalDoneEvent != null) {
			ChangeToNormalDoneEvent ();
		}
	}
}
