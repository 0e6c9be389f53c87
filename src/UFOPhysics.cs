/*
 * Steers a Rigidbody2D toward a target and raises OnTargetReached on arrival. On each step while
 * not kinematic, it pushes toward the target under a speed cap. It also tilts the model and
 * particles by horizontal velocity and casts three rays ahead to push away from obstacles. Freeze
 * makes the body kinematic and parents it to the nearest hub tile, and Unfreeze reverses that.
 * IsVisible tests the UFO's position against a box that SetBounds builds relative to the camera.
 */
using UnityEngine;

public class UFOPhysics : MonoBehaviour 
{
	public delegate void TargetHandler();
	public event TargetHandler OnTargetReached;
	
	[Tooltip("How far ahead UFO's looking for obstacles")]
	[SerializeField]
	private float aheadMultiplier = 10; 
	
	private float degreeOfSpeedRotation = 15f;
	
	[Tooltip("Distance between left and right ray")]
	[SerializeField]
	private float radius = 1;
	
	[Tooltip("HUB obstacles")]
	[SerializeField]
	private LayerMask layerMask = 13; 
	
	[Tooltip("UFO acceleration force")]
	[SerializeField]
	private float force = 1;
	
	[Tooltip("Force which makes UFO ship move left/right to avoid obstacles")]
	[SerializeField]
	private float maxAvoidanceForce = 1;
	
	[Tooltip("Max velocity of the UFO ship")]
	[SerializeField]
	private float maxVelocity = 1;
	
	private Rigidbody2D rb2d;
	
	[SerializeField]
	private Transform spaceShip;
	
	[SerializeField]
	private HubTileSystem tileSystem;
	
	private Bounds relativeBounds = new Bounds();
	private Bounds currentBounds = new Bounds();
	[SerializeField]
	private float expandViewMultiplier = 35;
	
	[SerializeField]
	private Transform ufoModel;
	private float currentSpeedRotation;
	
	[SerializeField]
	private ParticleSystem[] particles;
	private float[] particlesStartSizes;
	[SerializeField]
	private Transform particlesParentTransform;
	private Vector3 particlesStartRotation;
	private Vector3 startUpVector;
	
	[Tooltip("If UFO is closer then starts to travel to next target")]
	[SerializeField]
	private float distanceToTarget = 1;
	
	private Vector2 currentPosition;
	private Vector2 ahead;
	
	private int fixedCount;
	private int updateCount;
	
	public Transform target;
	
	private Vector3 currentVelocity;
	
	private bool targetReached;
	private bool isVisible;
	
	private HubTile frozenInTile;
	
	private Camera targetCamera;
	
	void Awake()
	{
		rb2d = GetComponent<Rigidbody2D>();
		SetBounds ();
		SetUpParticles ();
	}
	
	void FixedUpdate()
	{
		if(!rb2d.isKinematic)
		{
			DesiredVelocity();
			UpdateRotation();
			
			UpdateParticles ();
			
			ObstacleAvoidance();
		}
	}
	
	private void DesiredVelocity()
	{
		currentVelocity = rb2d.velocity;
		
		float distToTarget = (target.transform.position - transform.position).magnitude;
		
		
		// Force is added only below 95% of maxVelocity, and faster speeds are scaled back to
		// maxVelocity. The offset is not normalized, so the push grows with distance.
		if(currentVelocity.magnitude < maxVelocity * 0.95)
		{
			rb2d.AddForce((target.transform.position - transform.position) * force);
		}
		
		if(currentVelocity.magnitude > maxVelocity)
		{
			currentVelocity = currentVelocity.normalized * maxVelocity;
		}
		
		rb2d.velocity = currentVelocity;
		
		// targetReached limits the event to one call per target until SetTarget clears it.
		if(distToTarget <= distanceToTarget && !targetReached)
		{
			TargetReached();
		}
		
	}
	
	private void UpdateRotation()
	{
		Vector3 rot = ufoModel.rotation.eulerAngles ;
		// Velocity is capped, so the bank stays within degreeOfSpeedRotation. With the default of
		// 15, an x velocity of +maxVelocity gives -15 degrees and -maxVelocity gives +15.
		currentSpeedRotation = - currentVelocity.x * degreeOfSpeedRotation / maxVelocity;
		rot.z = currentSpeedRotation;
		ufoModel.rotation = Quaternion.Euler(rot);
	}
	
	private void ObstacleAvoidance()
	{
		Vector2 avoidanceForce	= new Vector2(0, 0);
		currentPosition = transform.position;
		
		// Rotating the normalized velocity 90 degrees gives a sideways offset of length radius.
		// The left and right rays start at this offset on either side of the centre.
		Vector3 ufoRight = Quaternion.Euler( new Vector3(0, 0, 90)) * currentVelocity.normalized * radius;
		
		// The look-ahead is one step of travel times aheadMultiplier. For example, speed 1, step
		// 0.02 and multiplier 10 give 0.2 units.
		ahead = currentVelocity * Time.deltaTime;
		
		
		ahead *= aheadMultiplier;
		
		Vector2 left = currentPosition - new Vector2(ufoRight.x, ufoRight.y);
		Vector2 right = currentPosition + new Vector2(ufoRight.x, ufoRight.y);
		
		RaycastHit2D c = Physics2D.Raycast(currentPosition, ahead, ahead.magnitude, layerMask);
		RaycastHit2D l = Physics2D.Raycast(left, ahead, ahead.magnitude, layerMask);
		RaycastHit2D r = Physics2D.Raycast(right, ahead, ahead.magnitude, layerMask);
		
		Color lc = Color.white;
		Color rc = Color.white;
		Color fc = Color.white;
		
		// Only the first hit counts, checked in the order centre, left, right. The push is the
		// look-ahead plus the surface normal scaled to the same length, normalized to
		// maxAvoidanceForce and applied as an impulse. With no hit, the push is zero.
		if(c.collider != null)
		{
			
			avoidanceForce = ahead + c.normal * (ahead.magnitude) ;
			avoidanceForce = avoidanceForce.normalized * maxAvoidanceForce;
			fc = Color.red;
		}
		else if(l.collider != null)
		{
			
			avoidanceForce = ahead + l.normal * (ahead.magnitude );
			avoidanceForce = avoidanceForce.normalized * maxAvoidanceForce;
			lc = Color.red;
		}
		else if(r.collider != null)
		{
			
			avoidanceForce = ahead + r.normal * (ahead.magnitude);
			avoidanceForce = avoidanceForce.normalized * maxAvoidanceForce;
			rc = Color.red;
		}
		
		
		rb2d.AddForce(avoidanceForce, ForceMode2D.Impulse);
		
	}
	
	
	public void SetTarget(Transform newTarget)
	{
		target = newTarget;
		targetReached = false;
	}
	
	private void TargetReached()
	{
		
		targetReached = true;
		if(OnTargetReached != null)
		{
			OnTargetReached();
		}
	}
	
	public void Freeze()
	{
		rb2d.isKinematic = true;
		rb2d.velocity = Vector2.zero;
		
		
		GetComponent<Collider2D>().enabled = true;
		
		// While frozen, the UFO is registered with the nearest tile and moves as its child.
		// Unfreeze removes the registration and clears the parent.
		frozenInTile = tileSystem.GetTileClosesToPosition(transform.position);
		frozenInTile.AddHubObject(GetComponent<HubMinigameTrigger>());
		
		DisableParticles ();
		transform.parent = frozenInTile.transform;
	}
	
	public void Unfreeze()
	{
		rb2d.isKinematic = false;
		if(frozenInTile != null)
		{
			frozenInTile.RemoveHubObject(GetComponent<HubMinigameTrigger>());
			
		}
		transform.parent = null;
	}
	
	private void SetBounds()
	{
		
		float zpos = (spaceShip.position - Camera.main.gameObject.transform.position).z;
		
		targetCamera = Camera.main;
		
		// The viewport corners are stored in camera-local space. That lets IsVisible rebuild the
		// box from the camera's current transform as the camera moves.
		relativeBounds.min = targetCamera.ViewportToWorldPoint(Vector3.zero);
		relativeBounds.min = targetCamera.transform.InverseTransformPoint(relativeBounds.min);
		relativeBounds.min = relativeBounds.min.CopyChangeZ(zpos - 10);
		
		relativeBounds.max = targetCamera.ViewportToWorldPoint(Vector3.one);
		relativeBounds.max = targetCamera.transform.InverseTransformPoint(relativeBounds.max);
		relativeBounds.max = relativeBounds.max.CopyChangeZ(zpos + 10);
		
		relativeBounds.Expand(1);
	}
	
	public bool IsVisible()
	{
		bool visible = false;
		
		currentBounds.min = targetCamera.transform.TransformPoint(relativeBounds.min);
		currentBounds.max = targetCamera.transform.TransformPoint(relativeBounds.max);
		// Expand grows the total size, so with 35 each face moves out 17.5 units and UFOs just off
		// screen count as visible.
		currentBounds.Expand(expandViewMultiplier);
		
		Debug.DrawLine(currentBounds.min, currentBounds.max, Color.gray);
		
		if(currentBounds.Contains(this.transform.position))
		{
			visible = true;
		}
		
		return visible;
	}
	
	private void SetUpParticles()
	{		
		particlesStartSizes = new float[particles.Length];
		
		for (int i = 0; i < particles.Length; i++) 
		{
			particlesStartSizes[i] = particles[i].startSize;
		}
		
		particlesStartRotation = particlesParentTransform.rotation.eulerAngles;
		startUpVector = particlesParentTransform.up;
	}
	
	private void DisableParticles()
	{
		for (int i = 0; i < particles.Length; i++) 
		{
			particles[i].startSize = 0;
		}
	}
	
	private void UpdateParticles()
	{
		for (int i = 0; i < particles.Length; i++) 
		{
			// Particle size scales with speed: at half of maxVelocity, each particle is half its
			// recorded size. Sizes set to zero by DisableParticles come back on the next moving
			// step.
			particles[i].startSize = particlesStartSizes[i] * currentVelocity.magnitude / maxVelocity;
		}
		
		Vector3 rot = particlesParentTransform.rotation.eulerAngles ;
		currentSpeedRotation = - currentVelocity.x * 4 * degreeOfSpeedRotation / maxVelocity;
		rot.z = currentSpeedRotation;
		particlesParentTransform.rotation = Quaternion.Euler(rot);
	}
}
