/*
 * Keeps this object a fixed distance ahead of the nozzle along its direction of travel. Each
 * physics step, if the nozzle moved, it is placed on the line from the nozzle's previous position
 * through its current one, speed units past the current point.
 */
using UnityEngine;

public class TargetControll : MonoBehaviour {


	[SerializeField]
	private GameObject nozzle;
	private Vector3 previousPosition;
	private Vector3 currentPosition;
	public float speed = 0.6f;

	void Start () {
		previousPosition = nozzle.GetComponent<Transform>().position;
	}

	void FixedUpdate () {

		currentPosition = nozzle.GetComponent<Transform>().position;

		float distanceMagnitude = (previousPosition-currentPosition).magnitude;
		
		if (distanceMagnitude!=0) {
			Vector3 temporaralPosition = Vector3.zero;
			temporaralPosition.z = currentPosition.z;
			// Scaling the step by (distance + speed) / distance extends it: from (0, 0) to (3, 4)
			// the distance is 5, the factor is 5.6 / 5 = 1.12, giving (3.36, 4.48).
			temporaralPosition.x = (currentPosition.x-previousPosition.x)*(distanceMagnitude+speed)/distanceMagnitude+previousPosition.x;
			temporaralPosition.y = (currentPosition.y-previousPosition.y)*(distanceMagnitude+speed)/distanceMagnitude+previousPosition.y;
			GetComponent<Transform>().position = temporaralPosition;
			previousPosition = currentPosition;
		}
		
		
	}
}
