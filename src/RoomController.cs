/*
 * Awake first stores this as Instance. It then puts the rigidbody of every animal, followed by
 * every interactive object, into one list for the GravityManager, and hands the serialized lists
 * to the other three managers. Only after that does it call Init on each activity in list order,
 * so the managers already exist when an activity is initialized. OnDestroy clears Instance only
 * while it still points here, so destroying an older room leaves a newer one in place.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The spaceship room: its animals, objects and activities, with the managers over them. It
/// initializes the activities when it wakes, so it comes first in the room.
/// </summary>
public class RoomController : MonoBehaviour {
	private static RoomController instance;

	[SerializeField]
	private List<Activity> activities = new List<Activity>();
	[SerializeField]
	private List<Animal> animals = new List<Animal>();
	[SerializeField]
	private List<InteractiveObject> interactiveObjects = new List<InteractiveObject>();
	[SerializeField]
	private List<Collider> collidersToIgnore = new List<Collider>();

	public GravityManager GravityController { get; private set; }
	public AnimalsManager AnimalsManager { get; private set; }
	public InteractiveObjectManager InteractiveObjectManager { get; private set; }
	public IgnoreCollidersManager IgnoreCollidersManager { get; private set; }

	public static RoomController Instance
	{
		get { return instance; }
	}

	void Awake()
	{
		instance = this;
		List<Rigidbody> rigidbodies = new List<Rigidbody>();
		foreach (Animal animal in animals) rigidbodies.Add(animal.rigidbody);
		foreach (InteractiveObject interactiveObject in interactiveObjects) rigidbodies.Add(interactiveObject.rigidbody);
		GravityController = new GravityManager(rigidbodies);
		AnimalsManager = new AnimalsManager(animals);
		InteractiveObjectManager = new InteractiveObjectManager(interactiveObjects);
		IgnoreCollidersManager = new IgnoreCollidersManager(collidersToIgnore);
		foreach (Activity activity in activities)
		{
			activity.Init();
		}
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public Activity FindActivity(ActivityEnum activityType)
	{
		// Returns the first activity whose type matches, or null when none does, as List.Find
		// gives.
		return activities.Find(activity => activity.type == activityType);
	}
}
