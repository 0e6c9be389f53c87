/*
 * Each physics step passes the ship's movement since the previous step to the spawner, counting
 * from the ship's position at Awake.
 */
using UnityEngine;

public class HubThirdLayer : MonoBehaviour 
{
	[SerializeField]
	private Transform spaceShip;

	[SerializeField]
	private EdgeObjectSpawner spawner;

	private Vector3 position;
	private Vector3 lastPosition;

	void Awake()
	{
		lastPosition = spaceShip.position;
	}

	void FixedUpdate()
	{
		position = spaceShip.position;
		Vector3 delta = position - lastPosition;

		spawner.Move(delta);

		lastPosition = position;
	}
}
