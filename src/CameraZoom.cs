/*
 * Zooms the camera toward a point. ZoomCamera turns off the SmoothFollow2 follower so it stops
 * moving the camera. It then runs a LeanTween value from 0 to 1 over transitionTime. Each tweened
 * value moves the camera's position and orthographic size toward their targets.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour
{
	[SerializeField]
	private SmoothFollow2 follower;
	[SerializeField]
	private float transitionTime;
	[SerializeField]
	private LeanTweenType easeType = LeanTweenType.easeInOutQuad;
	[SerializeField]
	private float targetCameraOrtographicSize;

	private Vector3 targetPosition;

	private float startTime;

	private Camera targetCamera;

	void Awake ()
	{
		targetCamera =  GetComponent<Camera>();
	}

	public void ZoomCamera(Vector3 position)
	{
		targetPosition = position;
		follower.enabled = false;
		LeanTweenParams tweenParams = new LeanTweenParams();
		tweenParams.easeType = easeType;
		
		LeanTween.value(this.gameObject, UpdateCamera, 0f, 1f, transitionTime, tweenParams.ToHash());
	}

	private void UpdateCamera(float val)
	{
		Vector3 currentCameraPosition = targetCamera.transform.position;
		// This lerps from the camera's current position, not from a fixed start, so each step
		// covers a fraction of the remaining gap. At val 1 the camera lands exactly on
		// targetPosition.
		Vector3 newCameraPosition = Vector3.Lerp (currentCameraPosition, targetPosition, val);
		float newCameraOrtographicSize = Mathf.Lerp (camera.orthographicSize, targetCameraOrtographicSize, val);

		targetCamera.transform.position = newCameraPosition;
		targetCamera.orthographicSize = newCameraOrtographicSize;
	}
}
