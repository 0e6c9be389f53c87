/*
 * Turns a character's head and eye bones toward a touched point on a panel collider or toward a
 * target transform, and eases them back to the animated pose afterwards. It runs in LateUpdate,
 * after animation has posed the bones. Each frame it first records the animated forward
 * directions, then restores last frame's look rotations, steps them a little further toward the
 * goal, and saves them again. This lets the look pose build up over frames although animation
 * overwrites the bones every frame. Touch events from UnityInputDetectorBehaviour track a single
 * finger; while none is held, mouse looking drifts back to the animated pose.
 */
using UnityEngine;

public class LookController : MonoBehaviour {

	/// <summary>
	/// LookingTarget is entered through StartLookAtTarget and MovingBack through StopLooking.
	/// NotLooking is the start state and the state MovingBack ends in.
	/// </summary>
	private enum State{
		LookingMouse    = 0,
		LookingTarget   = 1,
		MovingBack		= 2,
		NotLooking      = 3
	}

	public Camera overrideCamera;
	public Collider touchPanel;

	public Transform headBone;
	public Transform leftEyeBone;
	public Transform rightEyeBone;

	public float headSpeed = 1;
	public float maxHeadAngle = 90f;

	public float eyesSpeed = 3;
	public float maxEyeAngle = 90f;

	public LayerMask bitmask;

	public bool moveEyeTexture = false;
	public bool canHeadMove = true;

	public bool isLooking = false;

	/// <summary>
	/// In degrees, as compared against Vector3.Angle.
	/// </summary>
	const float backAngle = 0.1f;

	Vector3 mousePosition;

	/// <summary>
	/// Used only when moveEyeTexture is on, to turn an offset in -1..1 into a texture offset.
	/// </summary>
	float eyeTextureCentreOffset = 0.01f, eyeVerticalOffsetDivisor = 15f, eyeHorizontalOffsetDivisor = 15f;
	Vector3 frontDir;

	/// <summary>
	/// The look pose saved at the end of one LateUpdate and restored at the start of the next.
	/// </summary>
	Quaternion oldHeadRotation, oldLeftEyeRotation, oldRightEyeRotation;
	/// <summary>
	/// The forward directions the animation gave the bones this frame. They are the rest pose that
	/// angle limits and MoveBack measure from.
	/// </summary>
	Vector3 headAnimationDir, leftEyeAnimationDir, rightEyeAnimationDir;

	Transform target;

	State lookingState = State.NotLooking;

	float leftEyeHorizentalOffset, leftEyeVerticalOffset, rightEyeHorizentalOffset, rightEyeVerticalOffset;

	/// <summary>
	/// -1 means no finger is being tracked; the finger's release clears it.
	/// </summary>
	private int lastFingerID = -1;

	void Start()
	{
		UnityInputDetectorBehaviour.OnTouchAnywhere += OnTouchAnywhere;
		UnityInputDetectorBehaviour.OnTouchReleaseAnywhere += OnTouchReleaseAnywhere;
		SaveCurrentRotation();
		EnsureAnimationCompatibleWithLookController();
	}

	void OnDestroy()
	{
		// The events are static, so removing the handlers keeps them from calling into a destroyed
		// component.
		UnityInputDetectorBehaviour.OnTouchAnywhere -= OnTouchAnywhere;
		UnityInputDetectorBehaviour.OnTouchReleaseAnywhere -= OnTouchReleaseAnywhere;
	}

	void OnTouchAnywhere(UnityInputDetectorTouch touch)
	{
		lastFingerID = touch.fingerId;
	}

	void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch)
	{
		if(lastFingerID == touch.fingerId)
		{
			lastFingerID = -1;
		}
	}

	private void EnsureAnimationCompatibleWithLookController()
	{
		// Vector3.up is passed as a world point, not as a direction. With moveEyeTexture on, these
		// calls shift the eye textures instead of rotating the bones.
		LeftEyeTurnTorwards(Vector3.up);
		RightEyeTurnTorwards(Vector3.up);
		gameObject.SetActive(false);
		gameObject.SetActive(true);
	}

	void LateUpdate() 
	{
		if(lookingState != State.NotLooking)
		{
			// This must run before SetToPreviousRotationValues; otherwise the bones' forward
			// vectors would be last frame's look pose, not the animated one.
			SaveAnimationLookingDirection();
			SetToPreviousRotationValues();
			if (lookingState == State.LookingMouse)
			{
				FollowMouse();
			}
			else if (lookingState == State.LookingTarget)
			{
				LookAtTarget();
			}
			else if(lookingState == State.MovingBack)
			{
				MoveBack();
			}

			SaveCurrentRotation();
		}
	}

	/// <summary>
	/// The result is the world hit point, not a direction. It is false when the ray, up to 20 units
	/// long and filtered by bitmask, hits nothing or hits a collider other than touchPanel.
	/// </summary>
	private bool GetMouseDirection (out Vector3 resultVector)
	{
		bool hasResult = false;

		Ray ray = overrideCamera.ScreenPointToRay (GetInputPosition ());
		resultVector = Vector3.zero;
		RaycastHit hit;

		if (Physics.Raycast (ray, out hit, 20f, bitmask)) 
		{
			if (hit.collider == touchPanel)
			{
				resultVector = hit.point;
				hasResult = true;
			}
		}

		return hasResult;
	}

	/// <summary>
	/// Assigns the LookController to look at the mouse.
	/// </summary>
	public void StartLookAtMouse()
	{
		isLooking = true;
		//Cache head direction
		SaveCurrentRotation();

		lookingState = State.LookingMouse;
	}

	/// <summary>
	/// Assigns the lookController to look at the specific target.
	/// </summary>
	public void StartLookAtTarget(Transform target) 
	{
		SaveCurrentRotation();

		this.target = target;

		lookingState = State.LookingTarget;
	}

	public void StopLooking()
	{
		isLooking = false;

		// If the controller is already idle, it stays NotLooking instead of starting a move back.
		if(lookingState != State.NotLooking)
		{
			lookingState = State.MovingBack;
		}
	}

	private void SaveCurrentRotation()
	{
		oldHeadRotation = headBone.rotation;
		oldLeftEyeRotation = leftEyeBone.rotation;
		oldRightEyeRotation = rightEyeBone.rotation;
	}

	private void SaveAnimationLookingDirection()
	{
		headAnimationDir = headBone.forward;
		leftEyeAnimationDir = leftEyeBone.forward;
		rightEyeAnimationDir = rightEyeBone.forward;
	}
	
	private void SetToPreviousRotationValues()
	{
		headBone.rotation = oldHeadRotation;
		leftEyeBone.rotation = oldLeftEyeRotation;
		rightEyeBone.rotation = oldRightEyeRotation;
	}


	void LookAtTarget() 
	{
		if (canHeadMove)
		{
			HeadTurnTorwards(target.position);
		}
		LeftEyeTurnTorwards(target.position);
		RightEyeTurnTorwards(target.position);

		oldHeadRotation = headBone.rotation;
		oldLeftEyeRotation = leftEyeBone.rotation;
		oldRightEyeRotation = rightEyeBone.rotation;
	}

	void FollowMouse() 
	{
		Vector3 dir;
		if (lastFingerID != -1) 
		{
			if(GetMouseDirection(out dir))
			{
				if (canHeadMove)
				{
					HeadTurnTorwards(dir);
				}
				LeftEyeTurnTorwards(dir);
				RightEyeTurnTorwards(dir);
			}
		}
		else 
		{
			// The state stays LookingMouse, so a new touch resumes following without another
			// StartLookAtMouse call.
			MoveBack();
		}
	}

	void MoveBack() 
	{
		if (canHeadMove)
		{
			HeadTurnTorwards(headAnimationDir + headBone.position);
		}
		else if(lookingState == State.MovingBack)
		{
			// Without the head only the eyes move back, and they turn at once.
			lookingState = State.NotLooking;
		}

		if (!moveEyeTexture)
		{
			LeftEyeTurnTorwards(leftEyeAnimationDir + leftEyeBone.position);
			RightEyeTurnTorwards(rightEyeAnimationDir + rightEyeBone.position);
		}
		else
		{
			MoveLeftEyeTo(new Vector2(0.5f,0f));
			MoveRightEyeTo(new Vector2(-0.5f, 0f));
		}
	}

	void HeadTurnTorwards(Vector3 target) 
	{
		// RotateTowards limits each step to headSpeed radians per second. With headSpeed 1 at 60
		// fps, that is about 0.017 rad, or about 0.95 degrees, per frame.
		Vector3 rotateDirection = GetHeadRotateDirection(target - headBone.position);

		float angle = Vector3.Angle (rotateDirection, headAnimationDir);
		
		if (angle < maxHeadAngle) 
		{
			headBone.LookAt(rotateDirection + headBone.position);
		}
		else 
		{
			// If the stepped direction is maxHeadAngle or more away from the animated direction,
			// it is pulled back toward that direction first.
			headBone.LookAt(HeadRotateAngleLimit(rotateDirection) + headBone.position);
		}

		if(lookingState == State.MovingBack)
		{
			// With the head moving, MovingBack ends when the head is back.
			if(angle < backAngle)
			{
				lookingState = State.NotLooking;
			}
		}
	}

	void LeftEyeTurnTorwards(Vector3 target)
	{
		if(!moveEyeTexture)
		{
			Vector3 rotateDirection = GetLeftEyesRotateDirection(target - leftEyeBone.position);
			
			// The eyes are limited relative to the head's current forward, which the head turn has
			// already updated this frame.
			if (Vector3.Angle (rotateDirection, headBone.forward) < maxEyeAngle) 
			{
				leftEyeBone.LookAt(rotateDirection + leftEyeBone.position);
			}
			else 
			{
				leftEyeBone.LookAt(EyeRotateAngleLimit(rotateDirection, headBone.forward) + leftEyeBone.position);
			}
		}
		else
		{
			MoveLeftEyeTo(CalculateEyeOffset(leftEyeBone, target));
		}
	}

	void RightEyeTurnTorwards(Vector3 target)
	{
		if(!moveEyeTexture)
		{
			Vector3 rotateDirection = GetRightEyesRotateDirection(target - rightEyeBone.position);
			
			if (Vector3.Angle (rotateDirection, headBone.forward) < maxEyeAngle) 
			{
				rightEyeBone.LookAt(rotateDirection + rightEyeBone.position);
			}
			else 
			{
				rightEyeBone.LookAt(EyeRotateAngleLimit(rotateDirection, headBone.forward) + rightEyeBone.position);
			}
		}
		else
		{
			MoveRightEyeTo(CalculateEyeOffset(rightEyeBone, target));
		}
	}

	Vector3 HeadRotateAngleLimit(Vector3 targetDir) 
	{
		float angle = Vector3.Angle (targetDir, headAnimationDir);
		// The vectors are lerped, not spherically interpolated, so the result is only near the
		// limit. For maxHeadAngle 90 and angle 120, t is 0.75. t never exceeds 1 here because this
		// is only reached when angle is at least the limit.
		return Vector3.Lerp(headAnimationDir, targetDir, maxHeadAngle / angle);
	}

	Vector3 EyeRotateAngleLimit(Vector3 targetDir, Vector3 backDir) 
	{
		float angle = Vector3.Angle (targetDir, backDir);
		return Vector3.Lerp(backDir, targetDir, maxEyeAngle / angle);
	}

	/// <summary>
	/// Calculate and return the normal Vector of dir1 and dir2.
	/// </summary>
	/// <param name="frontDir"></param> 
	/// <param name="newDir"></param> 
	/// <returns></returns> 
	private Vector3 CaculateNormalVector(Vector3 frontDir, Vector3 newDir) 
	{
		Vector3 normal;

		// This is the cross product frontDir × newDir, the same result as Vector3.Cross.
		normal.x = frontDir.y * newDir.z - newDir.y * frontDir.z;
		normal.y = frontDir.z * newDir.x - newDir.z * frontDir.x;
		normal.z = frontDir.x * newDir.y - newDir.x * frontDir.y;

		return normal;
	}

	/// <summary>
	/// Gets the rotate direction.
	/// </summary>
	/// <returns>The rotate direction.</returns>
	Vector3 GetHeadRotateDirection(Vector3 direction) 
	{
		float speed = headSpeed * Time.deltaTime;
		return Vector3.RotateTowards(headBone.forward, direction, speed, 0.0F);
	}

	Vector3 GetLeftEyesRotateDirection(Vector3 direction) 
	{
		float speed = eyesSpeed * Time.deltaTime;
		return Vector3.RotateTowards(leftEyeBone.forward, direction, speed, 0.0F);
	}

	Vector3 GetRightEyesRotateDirection(Vector3 direction) 
	{
		float speed = eyesSpeed * Time.deltaTime;
		return Vector3.RotateTowards(rightEyeBone.forward, direction, speed, 0.0F);
	}

	Vector2 CalculateEyeOffset(Transform eye, Vector3 touchPosition)
	{
		Vector3 localPos = touchPosition - eye.position;
		Plane plane = new Plane(eye.forward, eye.position);
		float distanceToPlane = Mathf.Abs(plane.GetDistanceToPoint(touchPosition));
		
		Vector3 targetLocalPos = eye.forward * distanceToPlane;
		// When the touch is in front of the eye, this is the part of the offset that lies across
		// the eye's forward axis, with its sign reversed.
		Vector3 referenceOffset = targetLocalPos - localPos;
		
		int darkAreaSide = -1;
		// This flips the horizontal sign for an eye facing away from world forward. Example: an
		// eye facing +z with a touch 0.3 to its right in world x gives referenceOffset.x -0.3, and
		// this line turns it into +0.3.
		if(Vector3.Angle(eye.forward, Vector3.forward) > 90)
		{
			darkAreaSide = 1;
		}
		
		float horizOffset = referenceOffset.x * darkAreaSide;
		float vertOffset = referenceOffset.y;
		
		// Both offsets are clamped to -1..1 before they are mapped to the texture.
		if(horizOffset > 1)
		{
			horizOffset = 1;
		}
		
		if(vertOffset > 1)
		{
			vertOffset = 1;
		}
		
		if(horizOffset < -1)
		{
			horizOffset = -1;
		}
		
		if(vertOffset < -1)
		{
			vertOffset = -1;
		}
		
		return new Vector2(horizOffset, vertOffset);
	}

	void MoveLeftEyeTo(Vector2 offset)
	{
		// The steps are fixed per call, not scaled by deltaTime. Horizontal moves 0.05 and
		// vertical moves 0.2 per frame.
		leftEyeHorizentalOffset = Mathf.MoveTowards(leftEyeHorizentalOffset, offset.x, 0.05f);
		leftEyeVerticalOffset = Mathf.MoveTowards(leftEyeVerticalOffset, offset.y, 0.2f);

		Vector2 lefteyeTexCoord = new Vector2(leftEyeHorizentalOffset / eyeHorizontalOffsetDivisor - eyeTextureCentreOffset,
		                                      leftEyeVerticalOffset / eyeVerticalOffsetDivisor);
		leftEyeBone.renderer.material.mainTextureOffset = lefteyeTexCoord;
	}

	void MoveRightEyeTo(Vector2 offset)
	{
		rightEyeHorizentalOffset = Mathf.MoveTowards(rightEyeHorizentalOffset, offset.x, 0.05f);
		rightEyeVerticalOffset = Mathf.MoveTowards(rightEyeVerticalOffset, offset.y, 0.2f);

		// The right eye is mirrored. For MoveBack's rest offsets, left 0.5 gives 0.5/15 - 0.01 ≈
		// 0.0233, and right -0.5 gives -0.01 + 0.5/15 ≈ 0.0233, so both textures end at the same
		// offset.
		Vector2 righteyeTexCoord = new Vector2(-eyeTextureCentreOffset - rightEyeHorizentalOffset / eyeHorizontalOffsetDivisor,
		                                       rightEyeVerticalOffset / eyeVerticalOffsetDivisor);
		
		rightEyeBone.renderer.material.mainTextureOffset = righteyeTexCoord;
	}

	Vector3 GetInputPosition () 
	{
		// In the editor the mouse is used whether or not a finger is tracked.
		if (Application.isEditor) 
		{
			return Input.mousePosition;
		}
		foreach (Touch t in Input.touches) 
		{
			if (t.fingerId == lastFingerID)
			{
				return t.position;
			}
		}
		
		// If the tracked finger is not among the current touches, the raycast is made from the
		// screen corner at (0,0).
		Debug.LogError("Drag.GetInputPosition(): No touch found with finger id " + lastFingerID);
		
		return Vector3.zero;
	}
}
