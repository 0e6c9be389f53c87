/*
 * Reacts to a touch by playing the touch animation, a one-shot sound, the racoon's surprise
 * animation and the smoke. It only does this when animator layer 0 is in the Empty state.
 * AnimationFinished stops the smoke, and TurnOffSmoke restarts it after a short gap.
 */
using UnityEngine;

public class Fireextinguisher : MonoBehaviour 
{
	[SerializeField]
	RacoonInGasstation racoon;
	[SerializeField]
	ParticleSystem smoke;
	private UnityInputDetectorBehaviour input;
	[HideInInspector]
	public	Animator animator;
	// Use this for initialization
	void Start ()
	{
		input = GetComponent<UnityInputDetectorBehaviour>();
		input.OnTouch += FireExtinguisherTouched;
		animator = GetComponent<Animator>();
	}

	void FireExtinguisherTouched (UnityInputDetectorTouch touch)
	{
		// Touches are ignored unless layer 0 is in the state named Empty, so the Touched trigger,
		// sound and smoke do not stack while another state plays.
		if(animator.GetCurrentAnimatorStateInfo(0).IsName("Empty"))
		{
			animator.SetTrigger("Touched");
			EvsaTecHelper.PlayOneShot("event:/SFX/gasStation/gasTapExtinguisher");
			racoon.PlaySurpriseAni();
			smoke.Play();
		}

	}

	void TurnOffSmoke ()
	{
		smoke.Stop();
		// Stopping the smoke and calling Play again after 0.1 s restarts the emission.
		Invoke("TurnOnSmoke" , 0.1f);
	}

	void TurnOnSmoke ()
	{
		smoke.Play();
	}

	void AnimationFinished ()
	{
		smoke.Stop();
	}

	void OnDestroy ()
	{
		input.OnTouch -= FireExtinguisherTouched;
	}
}
