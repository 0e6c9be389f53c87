using UnityEngine;

/// <summary>
/// One pool of customization rewards in the customization panel.
/// </summary>
public class UICustomizationPool : UIElement {
	const float hideTime = 0.2f;

	/// <summary>
	/// Hides the pool, shrinking it first when animated.
	/// </summary>
	public void Hide(bool animated){
		if (!animated) {
			Hide();
			return;
		}
		LeanTweenParams param = new LeanTweenParams();
		param.onComplete = "Hide";
		param.onCompleteTarget = gameObject;
		LeanTween.scale(gameObject, Vector3.zero, hideTime, param.ToHash());
	}
}
