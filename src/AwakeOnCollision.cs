/*
 * Logs a message on 2D collisions while the body is kinematic; Collided switches the body to
 * dynamic.
 */
using UnityEngine;

public class AwakeOnCollision : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D col)
	{
		if(rigidbody2D.isKinematic)
		{
			Debug.Log("MAGIC");
		}
	}
	
	public void Collided()
	{
		rigidbody2D.isKinematic = false;
	}
}
