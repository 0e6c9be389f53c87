/*
 * When a touch is released over this object, asks the in-game space UI to show the object's
 * Reward. It also logs the type of any draggable flower element that the UI reports as triggered.
 */
using UnityEngine;

/// <summary>
/// RequireComponent guarantees the detector that Start subscribes to.
/// </summary>
[RequireComponent(typeof(UnityInputDetectorBehaviour))]
public class PickUpTest : MonoBehaviour {

	private Reward reward;
	private InGameUISpace inGameUISpace;
	void Start()
	{
		UnityInputDetectorBehaviour		detector;
		
		detector = this.gameObject.GetComponent<UnityInputDetectorBehaviour>();
		
		detector.OnTouchRelease += OnTouchRelease;
		
		Debug.Log (detector);

		// The cast assumes the current in-game UI is the space variant.
		inGameUISpace = (InGameUISpace)InGameUI.inGameUI;
		inGameUISpace.OnUIElementTriggered += OnUIElementTriggered;
	}

	private void OnUIElementTriggered(UIElement uiElement)
	{
		if(uiElement is UIDraggableImageFlower){
			FlowerTriggerType((UIDraggableImageFlower)uiElement);
		}
	}

	private void FlowerTriggerType(UIDraggableImageFlower draggableImage)
	{
		Debug.Log ("TEST FLOWER: NANANANA : " + draggableImage.GetType());
		draggableImage.GetType().ToString();
	}

	private void OnTouchRelease(UnityInputDetectorTouch touch)
	{
		reward = this.gameObject.GetComponent<Reward>();
		InGameUISpace uiSpace = (InGameUISpace)InGameUI.inGameUI;
		uiSpace.ShowCollectHide(reward);
		
	}

}
