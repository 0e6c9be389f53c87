/*
 * Runs the hub scene's ship as a singleton. On Start it moves the shared Spaceship graphic under a
 * mount point. Each frame it sets the graphic's particle power and spin from current speed
 * relative to the physics max speed. Position, movement and acceleration requests go to
 * ShipPhysics. GetInstance returns null until Awake has run.
 */
using UnityEngine;

public class HubShipManager : MonoBehaviour {
	private static HubShipManager instance;

	[SerializeField] private Transform graphicPoint;
	[SerializeField] private ShipPhysics physics;

	public static HubShipManager GetInstance() {
		return instance;
	}

	private Transform shipTransform;
	public Transform GetShipTransform {
		get {
			if (shipTransform == null) {
				shipTransform = GetComponent<Transform>();
			}
			return shipTransform;
		}
	}

	private Spaceship graphic;

	public float GetRelativeSpeed() {
		// Speed as a percentage of max, so velocity 6 with maxSpeed 12 gives 50.
		return physics.GetVelocity() / physics.maxSpeed * 100f;
	}

	private void Awake() {
		instance = this;
		if (shipTransform == null) {
			shipTransform = GetComponent<Transform>();
		}
	}

	void Start() {
		AttachGraphic();
	}

	private void AttachGraphic() {
		graphic = Spaceship.spaceship;
		graphic.SetParticlePower(0f);
		graphic.transform.parent = graphicPoint;
		// Resetting the local transform after reparenting makes the graphic sit exactly on
		// graphicPoint.
		graphic.transform.localPosition = Vector3.zero;
		graphic.transform.localRotation = Quaternion.identity;
		graphic.transform.localScale = Vector3.one;
	}

	[SerializeField] private Collider2D minigameTriggerCollider;
	[SerializeField] private Collider2D mainCollider;
	[SerializeField, Range(0f, 1f)] private float idleRotation = 0.2f;
	public float maxRollSpeed = 120f;
	bool canMove = true;

	void Update() {
		var speedCoeff = physics.GetVelocity() / physics.maxSpeed;
		graphic.SetParticlePower(speedCoeff);
		if (canMove) {
			// Spin blends from the idle fraction to full speed: with idleRotation 0.2 and
			// maxRollSpeed 120, it spins 24 degrees per second at rest and 120 at max speed.
			graphic.transform.Rotate(0, maxRollSpeed * Time.deltaTime * ((1f - idleRotation) * speedCoeff + idleRotation), 0);
		}
	}

	public void SetPosition(Vector2 position, Vector2 forward) {
		physics.SetPosition(position, forward);
	}

	public void EnableMovement() {
		canMove = true;
		physics.EnableMovement();
	}

	public void DisableMovement() {
		canMove = false;
		physics.DisableMovement();
	}

	public void StartWithAcceleration() {
		physics.StartWithNonZeroVelocity();
	}

	public Collider2D GetTriggerCollider() {
		return minigameTriggerCollider;
	}

	public Collider2D GetTriggerMiniGameCollider() {
		return minigameTriggerCollider;
	}

	void OnDestroy() {
		// The check stops a destroyed older ship from clearing a newer instance's registration.
		if (instance == this) {
			instance = null;
		}
	}
}
