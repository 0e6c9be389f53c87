/*
 * Gives a spawned background planet a random starting angle about the Z axis, then spins it each
 * frame at a random but fixed degrees-per-second rate.
 */
using UnityEngine;

public class BackgroundPlanet : ObjectSpawnerObject {

	[SerializeField]
	float minRotationSpeedDegSec = 0;
	[SerializeField]
	float maxRotationSpeedDegSec = 180;
	private float speed = 0;


	void Start()
	{
		transform.Rotate ( Vector3.forward * UnityEngine.Random.Range( 0f, 360f ));
		speed = UnityEngine.Random.Range (minRotationSpeedDegSec, maxRotationSpeedDegSec);

	}

	// Update is called once per frame
	void Update () {
		transform.Rotate ( Vector3.forward * Time.deltaTime * speed);
	}
}
