using UnityEngine;

/// <summary>
/// UnityInputDetectorBehaviour for 2D colliders: a press on the collider raises OnTouch, every
/// release raises OnTouchReleaseAnywhere.
/// </summary>
public class UnityInputDetectorBehaviour2D : MonoBehaviour {
	public delegate void TouchHandler(UnityInputDetectorTouch2D touch);

	public static event TouchHandler OnTouchReleaseAnywhere;
	public event TouchHandler OnTouch;

	static int handledFrame = -1;

	void Update() {
		UnityInputDetectorBehaviour.HandlePressesAndReleases<UnityInputDetectorTouch2D, UnityInputDetectorBehaviour2D>(ref handledFrame, false,
			(detector, touch) => { if (detector.OnTouch != null) detector.OnTouch(touch); },
			touch => { if (OnTouchReleaseAnywhere != null) OnTouchReleaseAnywhere(touch); });
	}
}
