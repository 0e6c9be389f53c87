/*
 * Steers a 2D ship toward the mouse in the editor, or toward one tracked finger on a device. Each
 * Update turns the ship toward that world point and eases a stored velocity toward full speed
 * along the ship's local right axis, or toward zero when nothing is pressed. FixedUpdate then
 * writes the stored velocity onto the Rigidbody2D. Because the easing starts from the rigidbody's
 * current velocity, pushes from AddForceTowardsBlackHole or Punch carry into the next stored
 * value. DisableMovement stops input handling and pins the ship with its slider joints until
 * EnableMovement frees it.
 */
using UnityEngine;

public class ShipPhysics : MonoBehaviour
{
	#region singleton

	/// <summary>
	/// Set in Awake to the newest instance and cleared in OnDestroy only if it still points at this
	/// object.
	/// </summary>
	public static ShipPhysics instance;

	#endregion

	#region variables

	public float acceleration; //how fast the ship will accelerate

	public float breakSmooth; //how fast the ship will stop and decreases

	public float maxSpeed; //maximum that the ship can reach while it is accelerating

	[SerializeField]
	private Transform scooterBody;

	public float rotationSpeed; //how fast the ship can rotate

	private Rigidbody2D myRigidbody;
	private Transform myTransform;

	[SerializeField] private float lowSpeedTurningSmooth = 5.0f;
	[SerializeField] private float highSpeedTurningSmooth = 2.0f;
	[SerializeField] private float startFromEarthVelocityMultiplier = 0.5f;

	private float turningSpeed;
	private bool canMove = true;
	private Vector3 lookDirection;
	private Quaternion lookRotation;

	//to calculate velocity
	public Vector3 worldPosOfTouch;
	/// <summary>
	/// Desired velocity, computed in Update and applied in FixedUpdate; GetVelocity and
	/// GetHeadingDirection also read it.
	/// </summary>
	private Vector3 velocity;

	private float punchRecoverTime;
	/// <summary>
	/// Holds a finger id, not a position in Input.touches, and is -1 when no touch qualifies.
	/// </summary>
	private int lastFingerIndex;


	#endregion

	void Awake ()
	{
		instance = this;
		myRigidbody = GetComponent<Rigidbody2D>();

		myTransform = GetComponent<Transform>();
	}

	void OnDestroy ()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (UnityEngine.Application.isEditor)
		{
			//calculate heading vector based on touch or mouse
			if (canMove)
			{
				if (Input.GetMouseButton (0))
				{
					worldPosOfTouch = Camera.main.ScreenToWorldPoint (Input.mousePosition);
					worldPosOfTouch.z = 0;

					RotateToward (worldPosOfTouch);
					UpdateVelocity ();
				}
				else
				{
					DecreaseVelocity ();
				}
			}
		}
		else
		{
			if (canMove)
			{
				lastFingerIndex = GetLastFingerIndex ();
				
				if (lastFingerIndex > -1)
				{
					worldPosOfTouch = Camera.main.ScreenToWorldPoint (GetLastFingerPosition ());
					
					worldPosOfTouch.z = 0;
					
					RotateToward (worldPosOfTouch);
					UpdateVelocity ();
				}
				else
				{
					DecreaseVelocity ();
				}
			}
		}
	}

	/// <summary>
	/// The first touch in Began phase wins at once. Otherwise the previously followed finger is
	/// kept if still listed, in any phase. Failing that, the first moved or stationary touch is
	/// taken. For example, with [A moved, B stationary, previously followed], A is picked first and
	/// then replaced by B.
	/// </summary>
	private int GetLastFingerIndex ()
	{
		int lastIndex = -1;

		for (int i = 0; i < Input.touches.Length; i++)
		{
			Touch touch = Input.touches [i];
			
			if (touch.fingerId == lastFingerIndex)
			{
				lastIndex = lastFingerIndex;
			}

			if (touch.phase == TouchPhase.Began)
			{
				lastIndex = touch.fingerId;

				break;
			}

			if (lastIndex == -1)
			{
				if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
				{
					lastIndex = touch.fingerId;
				}
			}
		}

		return lastIndex;
	}

	/// <summary>
	/// Returns zero if the tracked id is no longer among the touches.
	/// </summary>
	private Vector3 GetLastFingerPosition ()
	{
		foreach (Touch touch in Input.touches)
		{
			if (touch.fingerId == lastFingerIndex)
			{
				return touch.position;
			}
		}

		//should never heppen
		return Vector3.zero;
	}

	/// <summary>
	/// Overwrites whatever velocity the physics step produced with the value eased in Update.
	/// </summary>
	void FixedUpdate()
	{
		//moving towards the desire velocity.
		myRigidbody.velocity = velocity;
	}

	public void UpdateVelocity ()
	{
		// The blend factor is Time.smoothDeltaTime times acceleration, so 0.02 × 5 = 0.1 closes
		// 10% of the gap each frame; factors above 1 clamp to full speed.
		velocity = Vector3.Lerp (myRigidbody.velocity, myTransform.right * maxSpeed, Time.smoothDeltaTime * acceleration);
	}

	public void DecreaseVelocity ()
	{
		velocity = Vector3.Lerp (myRigidbody.velocity, Vector3.zero, Time.smoothDeltaTime * breakSmooth);
	}

	public float GetVelocity ()
	{
		return velocity.magnitude;
	}

	public float GetMaxVelocity ()
	{
		return maxSpeed;
	}

	public Vector3 GetHeadingDirection ()
	{
		return velocity;
	}

	//Rotate the ship toward a target position
	public void RotateToward (Vector3 targetPosition)
	{
		//calculate a vector to the target position
		Vector3 vectorToTarget = targetPosition - myTransform.position;

		//calculate the angle between "forward" and vectorToTarget
		float angle = Mathf.Atan2 (vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;

		//calculate a rotation around vector forward with amount angle
		Quaternion rotateToTarget = Quaternion.AngleAxis (angle, Vector3.forward);

		//slerp from this rotation toward the target rotation
		//by the amount rotationSpeed*time
		transform.rotation = Quaternion.Slerp (transform.rotation, rotateToTarget, Time.deltaTime * rotationSpeed);
	}

	public void AddForceTowardsBlackHole (float strenght, Vector3 position)
	{
		// The pull has a constant size, strenght, whatever the distance to position.
		myRigidbody.AddForce ((position - myTransform.position).normalized * strenght);
	}

	public Vector3 GetWorldPosition ()
	{
		return myTransform.position;
	}

	public void Punch (Vector3 force)
	{
		myRigidbody.AddForce (force);
	}

	public void SetPosition (Vector2 position, Vector2 forward)
	{
		// Made kinematic while teleporting so the position and heading are set directly, then
		// handed back to physics.
		myRigidbody.isKinematic = true;

		transform.position = new Vector3 (position.x, position.y, transform.position.z);
		transform.right = new Vector3 (forward.x, forward.y, 0);

		myRigidbody.isKinematic = false;
	}

	public void EnableMovement ()
	{
		canMove = true;

		myRigidbody.fixedAngle = false;

		SliderJoint2D[] joints = GetComponents<SliderJoint2D> ();
		
		foreach (SliderJoint2D sliderJoint in joints)
		{
			sliderJoint.collideConnected = false;
			sliderJoint.enabled = false;
		}
	}

	public void DisableMovement ()
	{
		canMove = false;

		myRigidbody.fixedAngle = true;

		SliderJoint2D[] joints = GetComponents<SliderJoint2D> ();
		
		foreach (SliderJoint2D sliderJoint in joints)
		{
			// Anchors each joint at the ship's current position so it stays held there.
			sliderJoint.connectedAnchor = new Vector2 (myTransform.position.x, myTransform.position.y);
			sliderJoint.collideConnected = true;
			sliderJoint.enabled = true;
		}
	}

	public void StartWithNonZeroVelocity ()
	{
		// Turning Vector2.one by -45° gives a vector of length √2 along local x, which the ship's
		// rotation turns onto its right axis. With maxSpeed 10 and multiplier 0.5 the start speed
		// is about 7.07.
		Vector2 initialVelocity = myTransform.rotation * Quaternion.Euler (0, 0, -45) * Vector2.one * maxSpeed * startFromEarthVelocityMultiplier;

		myRigidbody.velocity = initialVelocity;
	}
}
