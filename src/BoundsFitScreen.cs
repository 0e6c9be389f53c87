/*
 * Places four collider objects at the left, right, top and bottom edges of the main camera's view,
 * at this object's depth, and turns each one to face the camera. It runs once at start, so the
 * walls follow the screen size at startup only.
 */
using UnityEngine;

public class BoundsFitScreen : MonoBehaviour
{
	[SerializeField]
	private GameObject leftCollider;
	
	[SerializeField]
	private GameObject rightCollider;
	
	[SerializeField]
	private GameObject topCollider;
	
	[SerializeField]
	private GameObject bottomCollider;
	
	private void AdjustBounds ()
	{
		// Depth along z from the camera to this object. ViewportToWorldPoint uses it as the
		// distance, so the walls lie in this object's plane.
		float dis = transform.position.z - Camera.main.transform.position.z;
		
		leftCollider.transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (0.0f, 0.5f, dis));
		leftCollider.transform.LookAt (Camera.main.transform);
		
		rightCollider.transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (1.0f, 0.5f, dis));
		rightCollider.transform.LookAt (Camera.main.transform);
		
		topCollider.transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (0.5f, 1.0f, dis));
		topCollider.transform.LookAt (Camera.main.transform);
		
		bottomCollider.transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (0.5f, 0.0f, dis));
		bottomCollider.transform.LookAt (Camera.main.transform);
	}
	
	// Use this for initialization
	void Start ()
	{
		AdjustBounds ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
