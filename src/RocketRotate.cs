/*
 * Drag-to-rotate for the UFO transform: a touch on this object starts tracking the mouse, a
 * release anywhere stops it, and each frame in between rotates by the mouse movement since the
 * previous frame.
 */
using UnityEngine;


[RequireComponent(typeof(UnityInputDetectorBehaviour))]
public class RocketRotate : MonoBehaviour {

	[SerializeField] Transform UFO;
	UnityInputDetectorBehaviour detector;
	bool enableRotate = false;

	Vector3 mouseReference;
	Vector3 mouseOffset;
	Vector3 rotation;

	public float rotateSpeed = 0.6f;

	void Start () {
		detector = GetComponent<UnityInputDetectorBehaviour>();
		detector.OnTouch += OnTouch;
		// The release event is static, so this handler is removed in OnDestroy to keep it from
		// reaching a destroyed object.
		UnityInputDetectorBehaviour.OnTouchReleaseAnywhere += OnTouchReleaseAnywhere;
		rotation = Vector3.zero;
	}

	void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch) {
		if(enableRotate) {
			enableRotate = false;
		}
	}

	void OnTouch(UnityInputDetectorTouch touch) {

		enableRotate = true;
		mouseReference = Input.mousePosition;
	}

	void OnDestroy() {
		UnityInputDetectorBehaviour.OnTouchReleaseAnywhere -= OnTouchReleaseAnywhere;
	}

	void Update() {
		if (enableRotate) {
			mouseOffset = (Input.mousePosition - mouseReference);

	     	// Horizontal drag turns about Y and vertical drag about X; e.g. a 10-pixel move right
	     	// at speed 0.6 gives -6 degrees of yaw.
	     	rotation.y = -mouseOffset.x * rotateSpeed;
	     	rotation.x = -mouseOffset.y * rotateSpeed;

	     	UFO.Rotate(rotation);
	     
	     	mouseReference = Input.mousePosition;
		}
	}
}
