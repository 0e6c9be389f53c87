using UnityEngine;

public class Wander : MonoBehaviour
{
	void FixedUpdate()
	{
		Wandering();
	}

	void Wandering()
	{
		steering = WanderForce();
		// Steering turns the velocity, whose length stays the circle distance per physics step.
		velocity = Vector3.Normalize(velocity + steering) * circleDistance;
		transform.position += velocity;
	}

	public Vector3 steering;

	/** How far the circle should be in front of the agent. */
	private float distance;

	/** The current angle of the wander force on the wander circle. */
	private float wanderAngle;

	/** Specifies the radius of the circle. */
	[SerializeField]
	private float circleRadius = 2;

	/** Specifies the distance to the circle. */
	[SerializeField]
	private float circleDistance = 2;

	/** The maximum amount that the angle on the wander circle may change. */
	[SerializeField]
	private int angleChange = 10;

	public Vector3 velocity = new Vector3(0,0,0);

	/**
     * Computes the wander force.
     *
     * @return  the wander force on the given wander circle for the given distance and radius.
     */
	private Vector3 WanderForce()
	{
		// With velocity at zero the normalized vector is zero, so the first step's force is only
		// the circle offset at the current angle.
		Vector3 circlePos = Vector3.Normalize(velocity) * circleDistance;
		Vector3 circleOffSet = GetVectorFromAngle(wanderAngle) * circleRadius;

		// The angle is changed after the offset is taken, so a new angle only takes effect on the
		// next physics step. With angleChange 10 it moves by a whole number from -10 to 9 degrees,
		// because the int overload excludes the upper bound.
		wanderAngle += Random.Range(-angleChange, angleChange);

		return circlePos + circleOffSet;
	}

	/**
     * Converts the given angle to a vector3.
     *
     * @param angle     the angle to convert.
     * 
     * @return the vector3 representing the given angle.
     */
	private Vector3 GetVectorFromAngle(float angle)
	{
		float angleInRadians = (Mathf.Deg2Rad * angle);

		// The wander vector lies in the XY plane, so the agent never gets a Z component from
		// wandering.
		Vector3 vector = new Vector3(Mathf.Cos(angleInRadians), Mathf.Sin(angleInRadians), 0);

		Debug.Log(vector.ToString());
		return vector;
	}
}
