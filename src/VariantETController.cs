/*
 * Picks one VariantAlien by flower type and connects to it. PrepareVariantET subscribes to the
 * alien's five events and starts its "EatFlower" animation. The transform and change-start
 * handlers unsubscribe themselves, and the change-done handler removes the other three. Touching
 * this object disables its collider, stops the alien's timers and sets "ClickRecover". The
 * rest-idle events turn the collider off and back on, so touches are ignored during rest.
 */
using UnityEngine;

public class VariantETController : MonoBehaviour
{
	private int flowerType;
	private Animator currentAnimator;
	private UnityInputDetectorBehaviour input;
	public delegate void TransformHandler ();
	public event TransformHandler ChangeToNormalEvent;
	public event TransformHandler ChangeToNormalDoneEvent;
	
	[SerializeField]
	private VariantAlien[] variantAliens;
	
	void Update ()
	{
	
	}
	
	void Start ()
	{
		input = GetComponent <UnityInputDetectorBehaviour> ();
		input.OnTouch += HandleOnTouch;
	}
	
	public void SetFlowerType (int flower)
	{
		flowerType = flower;
	}
	
	public void PrepareVariantET ()
	{
		// flowerType is 1-based, so SetFlowerType(1) selects variantAliens[0]. It must be set
		// before this call.
		currentAnimator = variantAliens [flowerType - 1].GetComponent <Animator> ();
		variantAliens [flowerType - 1].TransformFinished += HandleTransformFinished;
		variantAliens [flowerType - 1].RestIdleStartEvent += HandleRestIdleStartEvent;
		variantAliens [flowerType - 1].RestIdleFinishedEvent += HandleRestIdleFinishedEvent;
		variantAliens [flowerType - 1].ChangeToNormalStartEvent += HandleChangeToNormalStartEvent;
		variantAliens [flowerType - 1].ChangeToNormalDoneEvent += HandleChangeToNormalDoneEvent;

		currentAnimator.SetTrigger ("EatFlower");
	}
	
	private void HandleRestIdleStartEvent ()
	{
		collider.enabled = false;
	}
	
	private void HandleRestIdleFinishedEvent ()
	{
		collider.enabled = true;
	}
	
	private void HandleChangeToNormalDoneEvent ()
	{
		if (ChangeToNormalDoneEvent != null) {
			ChangeToNormalDoneEvent ();
		}
		// The start and transform handlers were removed in their own handlers, so these lines
		// remove the last three and all five are gone after a full cycle.
		variantAliens [flowerType - 1].RestIdleStartEvent -= HandleRestIdleStartEvent;
		variantAliens [flowerType - 1].ChangeToNormalDoneEvent -= HandleChangeToNormalDoneEvent;
		variantAliens [flowerType - 1].RestIdleFinishedEvent -= HandleRestIdleFinishedEvent;
	}
	
	
	private void HandleChangeToNormalStartEvent ()
	{
		if (ChangeToNormalEvent != null) {
			ChangeToNormalEvent ();
		}
		variantAliens [flowerType - 1].ChangeToNormalStartEvent -= HandleChangeToNormalStartEvent;
	}
	
	private void HandleTransformFinished ()
	{
		collider.enabled = true;
		variantAliens [flowerType - 1].TransformFinished -= HandleTransformFinished;
	}
	
	private void HandleOnTouch (UnityInputDetectorTouch touch)
	{
		// The collider stays off until one of the handlers above enables it again, which blocks
		// repeat touches.
		collider.enabled = false;
		variantAliens [flowerType - 1].DisableRestIdle2 ();
		variantAliens [flowerType - 1].DisableTimeRecovery ();
		Recover ();
	}
	
	private void Recover ()
	{
		currentAnimator.SetTrigger ("ClickRecover");
	}
	
	private void OnDestroy ()
	{
		input.OnTouch -= HandleOnTouch;
	}

	private void ShowBodyAndHideScarf ()
	{
	}
	
	private void ShowScarf ()
	{
	}
	
	private void Show ()
	{
	}
	
	public void Hide ()
	{
	}
	
	private void IdleStateStart ()
	{
	}

	public Avatar GetAvatarByFlowerType (int flowerType)
	{
		
		// Returns null for any flower type.
		return null;
	}
	
	public GameObject GetModelByFlowerType (int flowerType)
	{
		return null;
	}
	
}
