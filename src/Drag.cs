using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lets the player drag the object: a press on one of its colliders (the colliders list, or else
/// its own) starts a drag, the object follows the pointer in its depth plane no faster than
/// maxDragVelocity, and the release ends it. A finger drags one object at a time. The object is
/// seen through the camera that renders its layer (the UI camera for UI elements).
/// </summary>
public class Drag : MonoBehaviour {
	public delegate void DragHandler(Drag drag);

	public event DragHandler OnDragStart;
	public event DragHandler OnDrag;
	public event DragHandler OnDragEnd;

	/// <summary>Colliders that start the drag; when empty, the object's own colliders do.</summary>
	public List<Collider> colliders = new List<Collider>();
	/// <summary>World units per second.</summary>
	public float maxDragVelocity = 100f;
	/// <summary>Keeps the offset between the pointer and the object from the moment it is grabbed.</summary>
	public bool useScreenOffset = false;
	public Vector3 idleVelocity;

	/// <summary>Screen position of the last release.</summary>
	public Vector3 ReleasePosition { get; private set; }

	static int trackedFingerId;
	static Dictionary<int, Drag> draggedByFinger = new Dictionary<int, Drag>();
	Camera dragCamera;
	bool dragging;
	int fingerId;
	float depth;
	Vector3 offset;

	/// <summary>
	/// Screen position of the tracked finger, else the first touch, else the mouse.
	/// </summary>
	public static Vector3 GetInputPosition() {
		Touch[] touches = Input.touches;
		foreach (Touch t in touches) {
			if (t.fingerId == trackedFingerId) return t.position;
		}
		return touches.Length > 0 ? (Vector3)touches[0].position : Input.mousePosition;
	}

	void Update() {
		foreach (UnityInputDetectorTouch touch in UnityInputDetectorBehaviour.FrameTouches<UnityInputDetectorTouch>()) {
			if (!dragging && touch.phase == TouchPhase.Began && IsGrabbed(touch)) {
				StartDrag(touch);
			}
			else if (dragging && touch.fingerId == fingerId) {
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					EndDrag(touch.position);
				}
				else {
					Follow(touch.position);
				}
			}
		}
	}

	/// <summary>
	/// A drag ends, without OnDragEnd, when its object goes away.
	/// </summary>
	void OnDisable() {
		dragging = false;
	}

	bool IsGrabbed(UnityInputDetectorTouch touch) {
		Drag other;
		dragCamera = DragCamera();
		if (dragCamera == null || (draggedByFinger.TryGetValue(touch.fingerId, out other) && other != null && other.dragging)) return false;
		List<Collider> own = colliders.Count > 0 ? colliders : new List<Collider>(GetComponentsInChildren<Collider>());
		foreach (RaycastHit hit in Physics.RaycastAll(dragCamera.ScreenPointToRay(touch.position))) {
			if (own.Contains(hit.collider)) return true;
			if (hit.collider.GetComponentInParent<Drag>() != null) return false;
		}
		return false;
	}

	void StartDrag(UnityInputDetectorTouch touch) {
		dragging = true;
		fingerId = touch.fingerId;
		trackedFingerId = touch.fingerId;
		draggedByFinger[fingerId] = this;
		depth = dragCamera.WorldToScreenPoint(transform.position).z;
		offset = useScreenOffset ? transform.position - PointerInWorld(touch.position) : Vector3.zero;
		if (OnDragStart != null) OnDragStart(this);
	}

	void Follow(Vector2 screenPosition) {
		Vector3 target = PointerInWorld(screenPosition) + offset;
		transform.position = Vector3.MoveTowards(transform.position, target, maxDragVelocity * Time.deltaTime);
		if (OnDrag != null) OnDrag(this);
	}

	void EndDrag(Vector2 screenPosition) {
		dragging = false;
		ReleasePosition = screenPosition;
		if (OnDragEnd != null) OnDragEnd(this);
	}

	Vector3 PointerInWorld(Vector2 screenPosition) {
		return dragCamera.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, depth));
	}

	Camera DragCamera() {
		Camera main = Camera.main;
		if (main != null && (main.cullingMask & (1 << gameObject.layer)) != 0) return main;
		foreach (Camera camera in FindObjectsOfType<Camera>()) {
			if ((camera.cullingMask & (1 << gameObject.layer)) != 0) return camera;
		}
		return main;
	}
}
