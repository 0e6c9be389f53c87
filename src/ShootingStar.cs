/*
 * Animates one shooting star that respawns on a timer. Each shot starts at a random point in the
 * camera's view rectangle at the star's depth, with a random trajectory width, drop height,
 * duration and direction, and FixedUpdate moves the star along that path. A parallax offset built
 * up by Move is added to the position and reset at each new shot.
 */
using UnityEngine;
using System;

public class ShootingStar : MonoBehaviour {
	
	[SerializeField]
	TrailRenderer trailRenderer;
	[SerializeField]
	Renderer[] starRenderers;
	[SerializeField]
	Camera camera;
	
	public Vector2 durationMinMax;
	public Vector2 shootingStarIntervalMinMax;
	public Vector2 minShootingStarTrajectory;
	public Vector2 maxShootingStarTrajectory;
	public float scrollRatio = 0.5f;
	
	private float time;
	private bool toRight;
	private Vector3 startPosition;
	private Bounds cameraBounds;
	private bool hidden;
	private float origZ;
	private float trajectoryWidth;
	private float trajectoryHeight;
	private float duration;
	private Vector2 offset;
	
	private float x;
	private float y;
	private float z;
	private float perc;
	
	void Awake () {
		cameraBounds = new Bounds();
		
		time = duration;
		
		CalculateScreenBounds();
		
		origZ = transform.position.z;
		ShootStar();
	}

	public void CalculateScreenBounds ()
	{
		// Distance along the camera's forward axis, so the viewport corners map to world points in
		// the star's own plane.
		float distanceToCenter = Vector3.Dot (transform.position - camera.transform.position, camera.transform.forward);
		cameraBounds.min = this.camera.ViewportToWorldPoint (new Vector3 (0f, 0f, distanceToCenter));
		cameraBounds.max = this.camera.ViewportToWorldPoint (new Vector3 (1, 1f, distanceToCenter));
	}
	
	private void ShootStar () {

		Vector3 initialPosition;
		initialPosition = new Vector3 ();
		initialPosition.x = UnityEngine.Random.Range(cameraBounds.min.x, cameraBounds.max.x);
		initialPosition.y = UnityEngine.Random.Range(cameraBounds.min.y, cameraBounds.max.y);
		initialPosition.z = origZ;
		
		trajectoryWidth = UnityEngine.Random.Range (minShootingStarTrajectory.x, maxShootingStarTrajectory.x);
		trajectoryHeight = UnityEngine.Random.Range (minShootingStarTrajectory.y, maxShootingStarTrajectory.y);
		
		duration = UnityEngine.Random.Range (durationMinMax.x, durationMinMax.y);
		// Direction is a coin flip: a value above 50 out of 0–100 goes right.
		ShootFrom (initialPosition, (UnityEngine.Random.Range(0f,100f) > 50f));
		
		offset = Vector3.zero;
		
		// The next shot waits for the trail to fade, the flight to finish and a random pause, e.g.
		// 1 s trail + 2 s flight + 3 s pause = 6 s.
		Invoke ("ShootStar", trailRenderer.time + duration + UnityEngine.Random.Range (shootingStarIntervalMinMax.x, shootingStarIntervalMinMax.y));
		
	}

	public void ShootFrom (Vector3 position, bool _toRight) {
		time = 0;
		toRight = _toRight;
		startPosition = position;
	}

	private void FixedUpdate () {
		if ( time <= duration ) {
			perc = time / duration;
			
			x = perc * trajectoryWidth;
			// X moves linearly with progress, while Y eases down by trajectoryHeight with a sine
			// ease-in, so the fall speeds up.
			x = startPosition.x + ( toRight ? x : -x );
			
			y = LeanTween.easeInSine( startPosition.y, startPosition.y - trajectoryHeight, perc );
			
			z = origZ;
			
			transform.position = new Vector3( x, y, z ) + (Vector3)offset;
			
			time += Time.fixedDeltaTime;
		}
	}	

	public void Move (Vector2 amount) {
		offset += amount * scrollRatio;
	}
}
