/*
 * Each physics step, turns toward the spaceship while within rangeOfTheForce, and also pulls
 * toward it once closer than two thirds of that range.
 */
using UnityEngine;

public class BlackholeMagnet : MonoBehaviour {

	Transform shipTransform;
	[SerializeField] float tourqe;
	[SerializeField] float attractionForce;
	[SerializeField] float rangeOfTheForce;
	float distanceToTheShip;
	bool forceEnabled;

	void Start(){
		shipTransform = Spaceship.spaceship.transform;
		forceEnabled = true;
	}

	void FixedUpdate(){
		if(forceEnabled){
			CalculateDistance();
			if (distanceToTheShip < rangeOfTheForce){
				FaceToTheShip();
				if(distanceToTheShip < 2 * rangeOfTheForce / 3){
					AttractToTheShip();
				}
			}
		}
	}

	void CalculateDistance(){
		distanceToTheShip = (transform.position - shipTransform.position).magnitude;
	}

	void FaceToTheShip(){
		Vector3 direction = shipTransform.position - transform.position;
		// Atan2 gives the angle from the x axis; subtracting 90 points the object's up axis at the
		// ship.
		float angle = Mathf.Atan2(direction.y,direction.x)*Mathf.Rad2Deg - 90;
		Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
		transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * tourqe);
	}

	void AttractToTheShip(){
		// The multiplier runs from 2 at zero distance to about 1.67 at the two-thirds cutoff; e.g.
		// range 9, distance 3: 1 + (1 - 3/9/2) = 1.83.
		rigidbody2D.AddForce((shipTransform.position - transform.position).normalized * attractionForce * (1 + (1 - distanceToTheShip / rangeOfTheForce / 2)));
	}
}
