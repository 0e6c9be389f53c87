/*
 * Caches its transform and mesh renderer in Start, and each frame tests whether the mesh has left
 * every camera's view while the asteroid is marked active.
 */
using UnityEngine;

public class HubSplitAsteroid : MonoBehaviour {

	public float asteroidSpeed;
	private Transform myTransform;
	private MeshRenderer meshRenderer;
	private bool isActive;

	// Use this for initialization
	void Start () {
		myTransform = GetComponent<Transform>();
		meshRenderer = GetComponent<MeshRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		if(isActive && !meshRenderer.isVisible)
		{
			
		}
	
	}

	void OnCollisionEnter(Collision col)
	{
	}

	void PlayerHit(GameObject playerObject)
	{

	}

	void HubObjectHit()
	{

	}
}
