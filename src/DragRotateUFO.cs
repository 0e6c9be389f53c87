/*
 * Lets the player spin the UFO by dragging. A touch on this object starts a drag, and each frame
 * the pointer's movement becomes a world-space rotation. After release, that last rotation keeps
 * turning the UFO while it decays. A fast release plays the controller's blackout animation, which
 * stops once the spin has nearly died out and five seconds have passed. The spin speed also drives
 * a sound parameter.
 */
using UnityEngine;

[RequireComponent(typeof(UnityInputDetectorBehaviour))]
public class DragRotateUFO : MonoBehaviour
{
	[SerializeField]
	private Transform UFO;
	
	public float rotateSpeed = 0.6f;
	
	private UnityInputDetectorBehaviour detector;

	//鼠标控制UFO旋转
	private bool enableRotate;
	private Vector3 mouseReference;
	private Vector3 mouseOffset;
	private Vector2 touchPos;
	//触屏专用
	private Vector2 touchOffset;
	
	private Vector3 rotation;
	private float startDragTime;
	
	private Quaternion startRotation;
	
	private UFOController ufoController;
	private float blackOutStartTime;
	
	private EvsaTecEvent ufoSuspend;

	private float suspendSpeed = 15.0f;
	private int touchID;

	void Start ()
	{
		detector = GetComponent <UnityInputDetectorBehaviour> ();
		detector.OnTouch += OnTouch;
		// Release is listened for globally, so the drag ends even when the finger leaves this
		// collider.
		UnityInputDetectorBehaviour.OnTouchReleaseAnywhere += OnTouchReleaseAnywhere;
		rotation = Vector3.zero;
		startRotation = UFO.localRotation;
		ufoController = GetComponent <UFOController> ();
		
		ufoSuspend = new EvsaTecEvent ("event:/SFX/ufo/ufosuspended", false);
		ufoSuspend.Start ();
	}
	
	private void OnDestroy ()
	{
		detector.OnTouch -= OnTouch;
		UnityInputDetectorBehaviour.OnTouchReleaseAnywhere -= OnTouchReleaseAnywhere;
		ufoSuspend.StopAndReleaseEvent (FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
	}
	
	private void OnTouchReleaseAnywhere (UnityInputDetectorTouch touch)
	{
		if (enableRotate) {
			enableRotate = false;
			float magnitude = rotation.magnitude;
			// Only the last frame's step is measured, so a quick flick triggers the blackout and a
			// long slow drag does not.
			if (magnitude > 20.0f) {
				ufoController.PlayETBlackOutAni ();
				blackOutStartTime = Time.time;
			}
		}
	}
	
	private void OnTouch (UnityInputDetectorTouch touch)
	{
		rotation = Vector3.zero;
		startDragTime = Time.time;
		enableRotate = true;
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			mouseReference = Input.mousePosition;
		} else {
			touchPos = touch.position;
			// The finger id lets Update follow this finger among several touches.
			touchID = touch.fingerId;
		}
	}
	
	void Update ()
	{
		if (enableRotate) {
			if (Application.platform == RuntimePlatform.WindowsEditor) {
				//Unity编辑器中使用
				mouseOffset = Input.mousePosition - mouseReference;
				// For example, a 10 pixel move to the right with rotateSpeed 0.6 gives -6 degrees
				// about world y this frame. Touch input below is divided by 3, which gives -2.
				rotation.y = -mouseOffset.x * rotateSpeed;
				rotation.x = mouseOffset.y * rotateSpeed;
				UFO.Rotate (rotation, Space.World);
				mouseReference = Input.mousePosition;
				ufoSuspend.SetValue (15.0f);
			} else {
				//触屏使用
				Touch[] touches = Input.touches;
				for (int i = 0; i < touches.Length; i++) {
					if (touches [i].fingerId == touchID) {
						touchOffset = touches [i].position - touchPos;
						rotation.y = -touchOffset.x * rotateSpeed / 3.0f;
						rotation.x = touchOffset.y * rotateSpeed / 3.0f;
						UFO.Rotate (rotation, Space.World);
						touchPos = touches [i].position;
						ufoSuspend.SetValue (15.0f);
					}
				}
			}

		} else {
			
			if (rotation != Vector3.zero) {
				UFO.Rotate (rotation, Space.World);
				// Dividing by 1.02 each frame makes the spin fade: a 30 degree step becomes about
				// 29.4 on the next frame.
				rotation = rotation / 1.02f;
			}
			if (rotation.magnitude < 1.0f) {
				ufoSuspend.SetValue (15.0f);
			} else {
				// For example, a step of magnitude 10 sets the sound parameter to 50. A slow spin
				// or no spin holds it at 15.
				suspendSpeed = rotation.magnitude * 5.0f;
				ufoSuspend.SetValue (suspendSpeed);
			}
		}
		if (ufoController.GetIsPlayingETBlackOut () && rotation.magnitude < 0.02f && Time.time - blackOutStartTime > 5.0f) {
			ufoController.StopETBlackOutAni ();
		}
	}
	
	/// <summary>
	/// The bool parameter matches BrokenPartHandler's signature, so this method can be added to a
	/// BrokenPart's events.
	/// </summary>
	public void RotateBackToInitialRotation (bool isFixed)
	{
		ufoController.StopETBlackOutAni ();
		enableRotate = false;
		rotation = Vector3.zero;
		LeanTweenParams para = new LeanTweenParams ();
		para.easeType = LeanTweenType.easeOutQuart;
		// The duration grows with the gap between the two euler-angle magnitudes. A gap of 150
		// gives 150/300 + 0.01 = 0.51 s.
		LeanTween.rotateLocal (UFO.gameObject, startRotation.eulerAngles, Mathf.Abs ((startRotation.eulerAngles.magnitude - UFO.transform.localRotation.eulerAngles.magnitude)) / 300 + 0.01f, para.ToHash ());
	}
	
	public void EnableRotate (bool flag)
	{
		collider.enabled = flag;
	}
}
