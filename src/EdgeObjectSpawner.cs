using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps a fixed pool of decorative objects and spawns them just outside the camera view as the
/// view moves. Awake must run before any prefab calls AddToInstances, since the lists are created
/// there.
/// </summary>
public class EdgeObjectSpawner : MonoBehaviour
{
	[SerializeField]
	private List<ObjectSpawnerObject> prefabs = null;

	#region camera and bounds
	[Tooltip("Camera to use as screen area")]
	[SerializeField]
	private Camera targetCamera = null;
	[SerializeField]
	[Tooltip("How far outside the screen objects should be spawned to prevent 'popping'")]
	private float spawnOffsetOutside = 3f;
	/// <summary>
	/// Screen rectangle in this transform's local space, grown by spawnOffsetOutside on every side.
	/// Its z runs from -100 to 100 so objects at any nearby depth count as inside.
	/// </summary>
	private Bounds relativeBounds;
	#endregion

	#region speed calculations
	/// <summary>
	/// Value of internalPosition at the last spawn. Spawning happens once internalPosition has
	/// drifted at least distanceToSpawn away from it.
	/// </summary>
	private Vector3 lastPosition;
	/// <summary>
	/// Sum of all Move calls. It is virtual travel, not the transform's position.
	/// </summary>
	private Vector3 internalPosition = Vector3.zero;
	private Vector3 lastCameraPosition;
	#endregion

	#region particles
	[Tooltip("Maximum present particles")]
	[SerializeField]
	private int maxParticles = 20;
	private List<ObjectSpawnerObject> inactive;
	private List<ObjectSpawnerObject> active;

	public static EdgeObjectSpawner instance; 	//singleton brilliance
	[Tooltip("How far screen should travel before creating new star")]
	public float distanceToSpawn = 10f;
	/// <summary>
	/// Compared against sqrMagnitude, so a value of 10 means a real spacing of about 3.16 units.
	/// </summary>
	[Tooltip("Minimum square distance between particles")]
	[SerializeField]
	private float minDistanceBetweenParticles = 10f;
	private ObjectSpawnerObject currentParticle; //reference to the one currently being updated
	private Bounds currentBounds = new Bounds();
	private Dictionary<ObjectSpawnerObject, float> sortKeys = new Dictionary<ObjectSpawnerObject, float>();
	#endregion

	[Tooltip("Whether to use the speedRatio which will alter .position of particles")]
	public bool useSpeedRatio = true;
	[Tooltip("How much to move along with the camera, 0-none 1-same speed as camera")]
	public float speedRatio = 0.5f;

	private void Awake()
	{
		inactive = new List<ObjectSpawnerObject>(maxParticles);
		active = new List<ObjectSpawnerObject>(maxParticles);
		instance = this; //singleton for ease of access
	}

	private void Start()
	{
		SetUpRelativeBounds();
	}

	/// <summary>
	/// Setups the screen bounds and particle pool.
	/// </summary>
	private void SetUpRelativeBounds()
	{
		relativeBounds = new Bounds();
		// Falls back to Camera.main when no camera is set. If neither exists, the next line
		// throws.
		targetCamera = targetCamera == null ? Camera.main : targetCamera; //Assign camera to prevent breaking when unset

		if (!targetCamera.orthographic) //If camera is wrong, log error
		{
			Debug.LogError("Camera should be orthographic!");
		}

		lastCameraPosition = Vector3.zero;
		//Gets the buttom left corner of camera in world space and moves it relatively to match this transforms positions, furter offsets it with spawnOffset
		relativeBounds.min = targetCamera.ViewportToWorldPoint(Vector3.zero);
		// Stored relative to this transform, so the bounds follow it when it moves or scales.
		relativeBounds.min = transform.InverseTransformPoint(relativeBounds.min); //Account for EdgeObjectSpawners movable position
		relativeBounds.min = relativeBounds.min.CopyChangeZ(-100);//set outside plane so CameraRenderIs can catch pr. Negative values for on screen
		
		//Same, but on other corner and opposite sign on offset
		relativeBounds.max = targetCamera.ViewportToWorldPoint(Vector3.one);
		relativeBounds.max = transform.InverseTransformPoint(relativeBounds.max);
		relativeBounds.max = relativeBounds.max.CopyChangeZ(100); //set outside plane so CameraRenderIs can catch pr. Positive values for on screen
		// Expand grows the total size, so each side moves out by half of spawnOffsetOutside. For
		// example, a value of 3 adds 1.5 on each side.
		relativeBounds.Expand(spawnOffsetOutside); //offset Both corners in respective way

		// The pool must be filled before Scatter, because CreateParticle takes inactive[0].
		CreateInstances();//when setup screen bounds, create instances
		Scatter();//and scatter the objects with same initial position, as done before with updates.
	}

	/// <summary>
	/// instantiates if needed, and creates a pool of prefabs that calls add() to store itself on instantiate.
	/// </summary>
	private void CreateInstances()
	{
		if (prefabs.Count == 0)
		{ Debug.LogError("No prefabs set!"); return; }

		// Cycles through the prefabs in turn until the pool holds maxParticles. With 3 prefabs and
		// a limit of 20, that gives 7, 7 and 6 copies.
		while (inactive.Count < maxParticles)
		{
			for (int numberOfPrefab = 0; numberOfPrefab < prefabs.Count; numberOfPrefab++)
			{
				if (inactive.Count >= maxParticles)
				{ break; }

				GameObject clone = Instantiate(prefabs[numberOfPrefab].gameObject) as GameObject; //instantiate next prefab
				ObjectSpawnerObject spawnerObject = clone.GetComponent<ObjectSpawnerObject>();

				//do not let ObjectSpawnerObject self-manage parent as it has no reference to it
				clone.transform.parent = this.transform; //parent to EdgeObjectSpawner.gameObject for transformations

				inactive.Add(spawnerObject);//self-managed, no removing when calling espectator managing.
				HideObject(spawnerObject);//set inactive by making invisible
			}
		}
		// The comparer orders by random keys, so different prefabs come out of the pool mixed
		// instead of in blocks.
		inactive.Sort(RandomSort);
	}

	/// <summary>
	/// Translates all ObservationObjects within the initial
	/// Expanded one, the maximum amount are spawned.
	/// </summary>
	private void Scatter()
	{
		// Estimates how many objects fit on screen by dividing the height by distanceToSpawn. A
		// height of 40 with a spacing of 10 gives 4.
		int maxObjectsInScreenSpace = (int)(relativeBounds.size.y / distanceToSpawn);
		maxObjectsInScreenSpace = Mathf.Min(maxObjectsInScreenSpace, maxParticles); //Set limit to not overpopulate
		for (int i = 0; i < maxObjectsInScreenSpace; i++)
		{
			Vector3 position = DetermineScatterPoint(); //gets pseudorandom scatter position
			// Vector3.zero means the point was rejected. This loop has no retry limit, so if the
			// ship or the active objects leave no free spot, it never ends.
			while (position == Vector3.zero)
			{ position = DetermineScatterPoint(); } //find new scatter position if zero - retry until found!
			CreateParticle(position); //use scatter position
		}
	}

	/// <summary>
	/// Stores the ObservationObject in the assigned list and makes
	/// owner parent, and calls ObjectSpawnerObject.HideObject().
	/// To be called by prefab itself.
	/// </summary>
	/// <param name="o">ObservationObject reference</param>
	public void AddToInstances(ObjectSpawnerObject o)
	{
		inactive.Add(o);
		o.transform.parent = this.transform;
		HideObject(o);
	}

	/// <summary>
	/// Removes the ObservationObject from the assigned lists, called by prefabs
	/// themselves.
	/// </summary>
	/// <param name="o">ObservationObject Reference</param>
	public void RemoveFromInstances(ObjectSpawnerObject o)
	{
		// An object sits in only one of the two lists, so Remove stops after the first list that
		// held it.
		if (!inactive.Remove(o))
		{ active.Remove(o); }
	}

	private void Update()
	{
		// Spawning runs first so a new object is shifted in the same frame's update.
		TrySpawnParticles();
		UpdateParticles();
	}

	/// <summary>
	/// Instantiates particles and stores them - are updated every frame.
	/// </summary>
	private void TrySpawnParticles()
	{
		if (!HasAvailable()) //Only have certain amount of particles available anyways
		{ return; }

		//Calculate relative speed - will always be the same regardless of framerate
		Vector3 speed = internalPosition - lastPosition;
		if (speed.magnitude >= distanceToSpawn)
		{
			Vector3 spawnPosition = DetermineSpawnPosition(speed); //Accounts for how far it's travelled
			// Zero means the point was too close to another object. lastPosition stays unchanged,
			// so the next frame tries again.
			if (spawnPosition != Vector3.zero)
			{ //try instantiating, and use previous knowledge - dont recheck spawnPosition
				CreateParticle(spawnPosition);
				lastPosition = internalPosition;	//set latest position
				// Runs a second update so the new object gets this frame's parallax shift.
				// lastCameraPosition is already current, so the shift is zero unless Move was
				// called in between.
				UpdateParticles();	//update again, to correct new particle position
				//Otherwise, spawned inside the screen - re-throw spawning and ignore it.
			}
		}
	}

	/// <summary>
	/// Returns true, if inactive.Count > 0
	/// </summary>
	/// <returns></returns>
	private bool HasAvailable()
	{ return inactive.Count > 0; }

	/// <summary>
	/// Creates a particle from the stored inactive particles, and moves it
	/// to @position. Particle is then removed from list of inactive, and added to
	/// stored actives, triggering the Activate() method on it.
	/// </summary>
	/// <param name="position">Position to move particle to</param>
	private void CreateParticle(Vector3 position)
	{
		// The caller must make sure the pool is not empty; Scatter is kept in range by the
		// maxParticles cap.
		ObjectSpawnerObject particle = inactive[0];
		particle.transform.position = position;
		inactive.RemoveAt(0);
		active.Add(particle);
		particle.Activate();
	}

	/// <summary>
	/// Calculates a random point to scatter to next, the position should be random, close to
	/// but never closer than minDistanceBetweenParticles from other active ObservationObjects.
	/// </summary>
	/// <returns>The calculated scatter point, Vector.zero if outside the "expanded" screen space, and inside the initial screen space.</returns>
	private Vector3 DetermineScatterPoint()
    {
        Vector3 position = Vector3.zero;
        position.x = Random.Range(relativeBounds.min.x, relativeBounds.max.x);
        position.y = Random.Range(relativeBounds.min.y, relativeBounds.max.y);
        position = transform.TransformPoint(position);

        // A point too close to the ship is rejected too, so objects do not appear on top of it.
        if ((HubShipManager.GetInstance().GetShipTransform.position - position).sqrMagnitude < minDistanceBetweenParticles)
        {
            return Vector3.zero;
        }

        for (int i = 0; i < active.Count; i++)
        {
            if ((position - active[i].transform.position).sqrMagnitude < minDistanceBetweenParticles)
            {
                return Vector3.zero;
            }
        }
        return position;
    }

	/// <summary>
	/// Determines the spawn position of "pseudorandom" position, only considered
	/// if force member is high enough.
	/// </summary>
	/// <param name="speed">How fast it needs to travel until next travel is possible</param>
	/// <returns>calculated position for spawn - considered random, but only when force is large.</returns>
	private Vector3 DetermineSpawnPosition(Vector3 speed)
	{
		speed.Normalize();
		Vector3 position = Vector3.zero;

		// Picks which edge to use at random, weighted by how much of the direction lies on each
		// axis. Pure x movement always picks a left or right edge.
		if (Random.Range(0.0f, Mathf.Abs(speed.x)) > Random.Range(0.0f, Mathf.Abs(speed.y)))
		{//Force x is strongest, spawn on relative y, and check that point is not too close to any active particle
			// Spawns on the edge the view is moving toward, so the object enters from ahead.
			position.x = speed.x > 0 ? relativeBounds.max.x : relativeBounds.min.x;
			position.y = Random.Range(relativeBounds.min.y, relativeBounds.max.y);

			position = transform.TransformPoint(position);
			for (int i = 0; i < active.Count; i++)
			{
				if ((position - active[i].transform.position).sqrMagnitude < minDistanceBetweenParticles)
				{
					return Vector3.zero;
				}
			}
		}
		else
		{//Force y is strongest, spawn on relative x
			position.x = Random.Range(relativeBounds.min.x, relativeBounds.max.x);
			position.y = speed.y > 0 ? relativeBounds.max.y : relativeBounds.min.y;
			position = transform.TransformPoint(position);

			for (int i = 0; i < active.Count; i++)
			{
				if ((position - active[i].transform.position).sqrMagnitude < minDistanceBetweenParticles)
				{
					return Vector3.zero;
				}
			}
		}

		return position;
	}

	/// <summary>
	/// Move internal position of spanwer with a set speed, total
	/// movement since move was called last will be applied in next 
	/// particle update.
	/// </summary>
	/// <param name="movement">2D movement</param>
	public void Move(Vector2 movement)
	{ internalPosition += (Vector3)movement; }

	/// <summary>
	/// Updates every particle, calculates speed for movement, and sets
	/// current particle position with speedratio.
	/// Also culls particles who are inactive.
	/// </summary>
	private void UpdateParticles()
	{
		//Calculate camera velocity change since last frame
		Vector3 movementSpeed = internalPosition - lastCameraPosition;
		lastCameraPosition = internalPosition; //update last position in order to get camera speed
		
		//Account for our own transformation
		currentBounds.min = transform.TransformPoint(relativeBounds.min);
		currentBounds.max = transform.TransformPoint(relativeBounds.max);
		// Culls against slightly larger bounds than the spawn edges, so objects placed exactly on
		// an edge are not removed straight away.
		currentBounds.Expand(1.0f); //culling offset, so not seen regardless of particle size

		// Walks backwards so RemoveAt does not skip the next item.
		for (int i = active.Count - 1; i >= 0; i--)
		{
			currentParticle = active[i];
			if (currentBounds.Contains(currentParticle.transform.position))
			{//is still in screen space
				if (useSpeedRatio)
				{ //translate only x, y since arrows are 2D centric here.
					// Moves objects along with the camera by a fraction of its travel. A ratio of
					// 0.5 with a move of (2,0) shifts them by (1,0). Z is kept fixed.
					currentParticle.transform.position += (movementSpeed * speedRatio).CopyChangeZ(0);
				}
			}
			else
			{//cull outside observation space (not the much wider screen space)
				active.RemoveAt(i); //remove from active
				inactive.Add(currentParticle); //add to inactive
				HideObject(currentParticle); //hide it from view
			}
		}
	}

	/// <summary>
	/// Hides the view of object, and calls its deactivate.
	/// </summary>
	/// <param name="currentParticle"></param>
	private void HideObject(ObjectSpawnerObject currentParticle)
	{
		currentParticle.Deactivate();
		// Parks the object 1000 units behind the camera, outside the view.
		currentParticle.transform.position = targetCamera.transform.position - targetCamera.transform.forward * 1000;
	}

	/// <summary>
	/// Just some cool bounds debugging bros, yay!
	/// </summary>
	private void OnDrawGizmos()
	{
		Gizmos.DrawWireCube(currentBounds.center, currentBounds.size);
	}

	/// <summary>
	/// Orders by a random key drawn once per object, so the order is random but consistent.
	/// </summary>
	/// <param name="a"></param>
	/// <param name="b"></param>
	/// <returns></returns>
	private int RandomSort(ObjectSpawnerObject a, ObjectSpawnerObject b)
	{
		if (!sortKeys.ContainsKey(a)) sortKeys[a] = Random.Range(0f, 100f);
		if (!sortKeys.ContainsKey(b)) sortKeys[b] = Random.Range(0f, 100f);
		return sortKeys[a].CompareTo(sortKeys[b]);
	}

	/// <summary>
	/// This only drops the object from the pool lists. It is not hidden and not returned to
	/// inactive.
	/// </summary>
	public void PlantCollected(ObjectSpawnerObject plant)
    {
        RemoveFromInstances(plant);
    }
}
