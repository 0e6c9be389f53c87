using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Raises touch events for the collider of its object. A press takes the nearest collider under the
/// pointer (seen from the main camera); a collider without a detector blocks those behind it,
/// unless considerOnlyColliderWithScriptAttached is set. Touches and the mouse (finger 0) both
/// count. The first enabled detector to update in a frame handles that frame's input for all.
/// </summary>
public class UnityInputDetectorBehaviour : MonoBehaviour {
	public delegate void TouchHandler(UnityInputDetectorTouch touch);

	public static bool considerOnlyColliderWithScriptAttached = false;

	public static event TouchHandler OnTouchAnywhere;
	public static event TouchHandler OnTouchMoveAnywhere;
	public static event TouchHandler OnTouchReleaseAnywhere;

	public event TouchHandler OnTouch;
	public event TouchHandler OnTouchRelease;
	/// <summary>Raised on release when the release is over the same collider as the press.</summary>
	public event TouchHandler OnTouchAndRelease;

	static int handledFrame = -1;
	static Vector3 mouseBefore, mouseNow;
	static int mouseFrame = -1;
	static Dictionary<int, UnityInputDetectorBehaviour> pressed = new Dictionary<int, UnityInputDetectorBehaviour>();

	void Update() {
		if (handledFrame == Time.frameCount) {
			return;
		}
		handledFrame = Time.frameCount;
		foreach (UnityInputDetectorTouch touch in FrameTouches<UnityInputDetectorTouch>()) {
			HandleTouch(touch);
		}
	}

	static void HandleTouch(UnityInputDetectorTouch touch) {
		UnityInputDetectorBehaviour detector;
		switch (touch.phase) {
		case TouchPhase.Began:
			if (OnTouchAnywhere != null) OnTouchAnywhere(touch);
			detector = Pick<UnityInputDetectorBehaviour>(touch.position, considerOnlyColliderWithScriptAttached);
			if (detector != null) {
				pressed[touch.fingerId] = detector;
				touch.detector = detector;
				if (detector.OnTouch != null) detector.OnTouch(touch);
			}
			break;
		case TouchPhase.Moved:
			if (OnTouchMoveAnywhere != null) OnTouchMoveAnywhere(touch);
			break;
		case TouchPhase.Ended:
		case TouchPhase.Canceled:
			if (OnTouchReleaseAnywhere != null) OnTouchReleaseAnywhere(touch);
			if (pressed.TryGetValue(touch.fingerId, out detector)) {
				pressed.Remove(touch.fingerId);
				if (detector != null && detector.enabled) {
					if (detector.OnTouchRelease != null) detector.OnTouchRelease(touch);
					if (detector.OnTouchAndRelease != null && Pick<UnityInputDetectorBehaviour>(touch.position, considerOnlyColliderWithScriptAttached) == detector) {
						detector.OnTouchAndRelease(touch);
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Once a frame, for the detector families that only have OnTouch and OnTouchReleaseAnywhere:
	/// a press goes to the detector under it, every release to onRelease.
	/// </summary>
	public static void HandlePressesAndReleases<T, D>(ref int handledFrame, bool onlyScripts, System.Action<D, T> onTouch, System.Action<T> onRelease) where T : UnityInputDetectorTouch, new() where D : Behaviour {
		if (handledFrame == Time.frameCount) {
			return;
		}
		handledFrame = Time.frameCount;
		foreach (T touch in FrameTouches<T>()) {
			if (touch.phase == TouchPhase.Began) {
				D detector = Pick<D>(touch.position, onlyScripts);
				if (detector != null) onTouch(detector, touch);
			}
			else if (touch.phase == TouchPhase.Ended) {
				onRelease(touch);
			}
		}
	}

	/// <summary>
	/// This frame's touches; without any, the mouse as finger 0.
	/// </summary>
	public static List<T> FrameTouches<T>() where T : UnityInputDetectorTouch, new() {
		List<T> touches = new List<T>();
		foreach (Touch t in Input.touches) {
			touches.Add(new T { fingerId = t.fingerId, position = t.position, phase = t.phase });
		}
		if (touches.Count == 0) {
			if (mouseFrame != Time.frameCount) {
				mouseFrame = Time.frameCount;
				mouseBefore = mouseNow;
				mouseNow = Input.mousePosition;
			}
			bool held = Input.GetMouseButton(0);
			if (held || Input.GetMouseButtonUp(0)) {
				TouchPhase phase = Input.GetMouseButtonDown(0) ? TouchPhase.Began : !held ? TouchPhase.Ended
					: mouseNow != mouseBefore ? TouchPhase.Moved : TouchPhase.Stationary;
				touches.Add(new T { fingerId = 0, position = Input.mousePosition, phase = phase });
			}
		}
		return touches;
	}

	/// <summary>
	/// The enabled detector of type T whose collider is nearest under the screen point, through
	/// Physics or Physics2D by T's kind; a nearer collider without one blocks it unless onlyScripts.
	/// </summary>
	public static T Pick<T>(Vector2 screenPosition, bool onlyScripts) where T : Behaviour {
		Camera camera = Camera.main;
		if (camera == null) {
			return null;
		}
		List<Component> colliders = new List<Component>();
		if (typeof(T) == typeof(UnityInputDetectorBehaviour2D)) {
			Vector3 point = camera.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, camera.nearClipPlane));
			foreach (RaycastHit2D hit in Physics2D.RaycastAll(point, Vector2.zero)) colliders.Add(hit.collider);
			colliders.Sort((a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
		}
		else {
			foreach (RaycastHit hit in Physics.RaycastAll(camera.ScreenPointToRay(screenPosition))) colliders.Add(hit.collider);
		}
		foreach (Component collider in colliders) {
			T detector = collider.GetComponent<T>();
			if (detector != null) {
				return detector.enabled ? detector : null;
			}
			if (!onlyScripts) {
				return null;
			}
		}
		return null;
	}
}
