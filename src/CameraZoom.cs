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

	/// <summary>
	/// Turns off the follow camera before tweening so the two do not fight over the camera
	/// position.
	/// </summary>
	public void ZoomCamera(Vector3 position)
	{
		targetPosition = position;
		follower.enabled = false;
		LeanTweenParams color_params = new LeanTweenParams();
		color_params.easeType = easeType;
		
		// Tweens a 0 to 1 factor over transitionTime; each tick lerps from the current position,
		// so the approach is eased further toward the end.
		LeanTween.value(this.gameObject, UpdateCamera, 0f, 1f, transitionTime, color_params.ToHash());
	}

	private void UpdateCamera(float val)
	{
		Vector3 currentCameraPosition = targetCamera.transform.position;
		Vector3 tergetPosition = Vector3.Lerp (currentCameraPosition, targetPosition, val);
		float newCameraOrtographicSize = Mathf.Lerp (camera.orthographicSize, targetCameraOrtographicSize, val);

		targetCamera.transform.position = tergetPosition;
		targetCamera.orthographicSize = newCameraOrtographicSize;
	}
}
