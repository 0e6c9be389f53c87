/*
 * On each physics step with a target set, this moves the object to the target's position through
 * CopyChangeZ, passing its own current z.
 */
using UnityEngine;

public class SmoothFollow2 : MonoBehaviour {

	public Transform target;
	public float dampTime = 0.15f;
	private Vector3 velocity = Vector3.zero;
	
	void FixedUpdate()
	{
		
		if (target)
		{
			Vector3 point = camera.WorldToViewportPoint(target.position);
			Vector3 delta = target.position - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
			Vector3 destination = transform.position + delta;
			transform.position = target.position.CopyChangeZ(transform.position.z);
		}
	}
}
