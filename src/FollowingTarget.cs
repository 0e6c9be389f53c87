using UnityEngine;

public class FollowingTarget : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Moves this object to where the cursor ray meets the plane through its current position
		// facing Z, so its depth never changes.
		var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		var p = new Plane(Vector3.forward, transform.position);
		
		float dist = 0;
		if(p.Raycast(ray, out dist))
		{
			transform.position = ray.GetPoint(dist);
		}
	}
}
