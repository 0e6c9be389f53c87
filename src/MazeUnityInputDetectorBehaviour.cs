using UnityEngine;

/// <summary>
/// The maze's own input detector, with its own setting of considerOnlyColliderWithScriptAttached:
/// a press on the collider raises OnTouch, every release raises OnTouchReleaseAnywhere.
/// </summary>
public class MazeUnityInputDetectorBehaviour : MonoBehaviour {
	public delegate void TouchHandler(MazeUnityInputDetectorTouch touch);

	public static bool considerOnlyColliderWithScriptAttached = false;

	public static event TouchHandler OnTouchReleaseAnywhere;
	public event TouchHandler OnTouch;

	static int handledFrame = -1;

	void Update() {
		UnityInputDetectorBehaviour.HandlePressesAndReleases<MazeUnityInputDetectorTouch, MazeUnityInputDetectorBehaviour>(ref handledFrame, considerOnlyColliderWithScriptAttached,
			(detector, touch) => { if (detector.OnTouch != null) detector.OnTouch(touch); },
			touch => { if (OnTouchReleaseAnywhere != null) OnTouchReleaseAnywhere(touch); });
	}
}
