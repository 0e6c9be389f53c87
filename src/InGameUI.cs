using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The UI over each scene, seen through its own camera. A tap on an element that is listened to
/// triggers it.
/// </summary>
public class InGameUI : MonoBehaviour {
	public delegate void UIElementHandler(UIElement uiElement);

	public static InGameUI inGameUI { get; private set; }

	public Camera uiCamera;

	public event UIElementHandler OnUIElementTriggered;

	List<UIElement> listenedElements = new List<UIElement>();

	protected virtual void Awake(){
		inGameUI = this;
	}

	void OnDestroy(){
		if (inGameUI == this) {
			inGameUI = null;
		}
	}

	public void ShowUIElement(string elementID){
		UIElement element = GetElement(elementID);
		if (element != null) {
			element.Show();
		}
	}

	/// <summary>
	/// Shows the element and makes taps on it trigger it.
	/// </summary>
	public void ListenToBackButton(string elementID){
		UIElement element = GetElement(elementID);
		if (element != null) {
			element.Show();
			element.Activate();
			if (!listenedElements.Contains(element)) {
				listenedElements.Add(element);
			}
		}
	}

	public void ElementTriggered(UIElement element){
		if (OnUIElementTriggered != null) {
			OnUIElementTriggered(element);
		}
	}

	UIElement GetElement(string elementID){
		foreach (UIElement element in GetComponentsInChildren<UIElement>(true)) {
			if (element.elementID == elementID) {
				return element;
			}
		}
		return null;
	}

	void Update(){
		foreach (UnityInputDetectorTouch touch in UnityInputDetectorBehaviour.FrameTouches<UnityInputDetectorTouch>()) {
			if (touch.phase != TouchPhase.Began) {
				continue;
			}
			foreach (RaycastHit hit in Physics.RaycastAll(uiCamera.ScreenPointToRay(touch.position))) {
				UIElement element = hit.collider.GetComponent<UIElement>();
				if (element != null && element.isActivated && listenedElements.Contains(element)) {
					element.Trigger();
				}
				break;
			}
		}
	}
}
