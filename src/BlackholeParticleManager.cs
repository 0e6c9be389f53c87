/*
 * A spawnable floating object that the spawner switches on and off. Activate makes it collidable,
 * gives it a random velocity and spin, and shows its trail after a second. Deactivate freezes it,
 * hides the trail and cancels a pending trail show. Hitting the hub ship plays the impact sound
 * for its type and raises OnCrashedWithSpaceShip.
 */
using UnityEngine;

public class BlackholeParticleManager : ObjectSpawnerObject {
	public delegate void MovementHandler();
	public event MovementHandler OnCrashedWithSpaceShip;

	[SerializeField] BlackHoleParticleType particleType;

	public BlackHoleParticleType ParticleType{
		get{return particleType;} 
		private set{particleType = value;}
	}
	
	[SerializeField] Transform graphic;
	public float maxVelocity;
	public float maxAngularVelocity;

	Rigidbody2D myRigidbody;
	float rotSpeed;
	TrailRenderer trail;
	[SerializeField] float velocityDenominator = 25;
	[SerializeField] bool rotate = true;

	protected virtual void OnAwake(){

	}
	// Use this for initialization
	void Awake () {
		myRigidbody = GetComponent<Rigidbody2D>();
		// Drawn once per object; Update spins only the child graphic at this rate around its y
		// axis.
		rotSpeed = Random.Range(0, maxAngularVelocity);

		trail = GetComponentInChildren<TrailRenderer>();

		OnAwake();
	}

	void OnCollisionEnter2D(Collision2D col){
		if(col.gameObject == HubShipManager.GetInstance().gameObject){
			BlackholeSoundManager.instance.PlayImpactSound(particleType);
			if(OnCrashedWithSpaceShip != null){
				OnCrashedWithSpaceShip();
			}
		}
	}

	void RandomizeVelocity(){
		myRigidbody.velocity = new Vector2(Random.Range(-maxVelocity,maxVelocity),Random.Range(-maxVelocity,maxVelocity));
		myRigidbody.AddTorque(Random.Range(-maxAngularVelocity, maxAngularVelocity));
	}


	void Update(){
		if(rotate){
			graphic.Rotate(0, Time.deltaTime * rotSpeed, 0);
		}
	}
	

	public override void Activate(){
		// Star particles stay kinematic; every other type becomes physics-driven.
		if(particleType != BlackHoleParticleType.Star){
			myRigidbody.isKinematic = false;
		}
		collider2D.enabled = true;
		RandomizeVelocity();

		Invoke("ActivateTrail",1);
	}

	void ActivateTrail(){
		if(trail != null){
			trail.gameObject.SetActive(true);
		}
	}

	public override void Deactivate(){
		myRigidbody.isKinematic = true;
		collider2D.enabled = false;
		// Cancelled so a trail scheduled by an Activate less than a second ago does not reappear
		// on a deactivated object.
		CancelInvoke("ActivateTrail");
		if(trail != null){
			trail.gameObject.SetActive(false);
		}
	}
}
