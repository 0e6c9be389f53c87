/*
 * A touch on this object starts a drag, but only while the satellite reports input enabled. From
 * then on, each move anywhere on screen turns it by the change in x times degreesPerPixel. A
 * release anywhere, or a call to StopDragging, ends the drag and stops the turning. OnDestroy
 * removes the static handlers, which would otherwise keep calling into this object.
 */
using UnityEngine;

/// <summary>
/// Turns the satellite while the player drags across it, by the finger's sideways movement.
/// </summary>
[RequireComponent(typeof(UnityInputDetectorBehaviour))]
public class DragSatellite : MonoBehaviour {
	[SerializeField]
	private Satellite satellite;
	[SerializeField]
	private float degreesPerPixel = 0.3f;

	private bool dragging;
	private float lastX;

	void Start() {
		GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
		UnityInputDetectorBehaviour.OnTouchMoveAnywhere += OnTouchMoveAnywhere;
		UnityInputDetectorBehaviour.OnTouchReleaseAnywhere += OnTouchReleaseAnywhere;
	}

	void OnDestroy() {
		UnityInputDetectorBehaviour.OnTouchMoveAnywhere -= OnTouchMoveAnywhere;
		UnityInputDetectorBehaviour.OnTouchReleaseAnywhere -= OnTouchReleaseAnywhere;
	}

	void OnTouch(UnityInputDetectorTouch touch) {
		if (satellite.IsInputEnabled()) {
			dragging = true;
			lastX = touch.position.x;
		}
	}

	void OnTouchMoveAnywhere(UnityInputDetectorTouch touch) {
		if (dragging) {
			// Example: lastX is 100, the finger moves to 110 and degreesPerPixel is 0.3, so
			// Turn(3) is called. lastX then becomes 110, so the next move counts only from there.
			satellite.Turn((touch.position.x - lastX) * degreesPerPixel);
			lastX = touch.position.x;
		}
	}

	void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch) {
		StopDragging();
	}

	public void StopDragging() {
		dragging = false;
		satellite.StopTurning();
	}
}
