/*
 * Pushes the Rigidbody2D toward cameraTransform once a second, with a force of ten times the
 * offset; UpdateForce schedules itself again each time.
 */
using UnityEngine;
using System.Collections.Generic;

public class PhysicsTestBubble : MonoBehaviour 
{
	public Transform cameraTransform;
	Vector3 velocity = Vector2.zero;

	Rigidbody2D physics;

	List<float> bubblesSqrDistance = new List<float>();
	List<Vector3> bubblesDistance = new List<Vector3>();

	[SerializeField]
	bool isSleeping;
	
	void Start() 
	{
		UpdateForce();;
	}

	void UpdateForce()
	{
		var distance = (cameraTransform.position - transform.position )*10f;

		rigidbody2D.AddForce(distance);

		Invoke("UpdateForce", 1f);
	}

}
