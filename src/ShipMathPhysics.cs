using UnityEngine;

public class ShipMathPhysics : MonoBehaviour {

	public float breakDownSpeed;
	public float acceleration;
	public float rotationSpeed; //how fast the ship can rotate
	public float maxMovementSpeed;

	private Transform myTransform;
	private float actualSpeed;

	private Vector3 targetPos;

	// Use this for initialization
	void Start () {
		//Get reference to transform component so we don't have to use GetComponent every frame
		myTransform = GetComponent<Transform> ();	
	}
	
	// Update is called once per frame
	void Update () {
		//calculate heading vector based on touch
		if (Input.touchCount > 0) {
			targetPos = Camera.main.ScreenToWorldPoint (Input.touches [0].position);
			// Zero z keeps the target on the play plane rather than at the camera's depth.
			targetPos.z = 0;

			RotateToward (targetPos);

			IncreaseSpeed ();
		} else {
			DecreaseSpeed ();
		}

		// Moves along local x, which RotateToward turns toward the target; without a touch the
		// ship brakes slowly.
		myTransform.Translate (Vector3.right * actualSpeed * Time.deltaTime);
	}

	void DecreaseSpeed()
	{
		//when the touch is out it will break slowly
		actualSpeed = Mathf.Lerp (actualSpeed, 0, breakDownSpeed * Time.deltaTime);

	}
	void IncreaseSpeed()
	{
		//it accelerates when touched
		actualSpeed = Mathf.Lerp (actualSpeed, maxMovementSpeed, acceleration * Time.deltaTime);	
	}

	//Rotate the ship toward a target position
	public void RotateToward(Vector3 targetPosition)
	{
		//calculate a vector to the target position
		Vector3 vectorToTarget = targetPosition - myTransform.position;
		//calculate the angle between "forward" and vectorToTarget
		float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
		//calculate a rotation around vector forward with amount angle
		Quaternion rotateToTarget = Quaternion.AngleAxis(angle, Vector3.forward);
		//slerp from this rotation toward the target rotation
		//by the amount rotationSpeed*time
		myTransform.rotation = Quaternion.Slerp(transform.rotation,rotateToTarget, Time.deltaTime * rotationSpeed);
	}

	void CalculateSpeedBasedOnAngle()
	{
		float angle = Vector3.Angle (myTransform.right, targetPos - myTransform.position);

		// Angles up to 5 degrees leave speed untouched.
		if (actualSpeed > 0 && angle > 5)
		{
			// Angle is 0 to 180, so a call removes at most half the speed; at 90 degrees 10
			// becomes 7.5.
			actualSpeed = actualSpeed - (actualSpeed * angle) / 360;
		}
	}
}
