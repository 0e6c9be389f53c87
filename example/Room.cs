using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The spaceship room: the panda (standing until the player drags it), a chair it can sit on,
	/// a ball, the gravity lever, and the room controller with its default and chair activities.
	/// The controller comes first, so it is awake before the others ask for it.
	/// </summary>
	public static void Room()
	{
		Camera camera = MainCamera(8);
		Make("SpaceShip").Add<IScene>("_sceneType", SceneType.SpaceShip).gameObject.Wake();
		GameObject room = Make("RoomController");

		GameObject panda = Make("Panda", null, new Vector3(-4, -2, 0));
		panda.Add<BoxCollider>();
		panda.Add<Rigidbody>("isKinematic", true);
		Animal animal = panda.Add<Animal>("drag", panda.Add<Drag>(), "animalType", AnimalType.Panda);

		GameObject ball = Make("Ball", null, new Vector3(5, -3, 0));
		ball.Add<BoxCollider>();
		ball.Add<Rigidbody>("isKinematic", true);
		ball.Add<UnityInputDetectorBehaviour>();
		InteractiveObject ballScript = ball.Add<InteractiveObject>("drag", ball.Add<Drag>(), "type", InteractiveObjectType.Ball);

		GameObject chair = Make("Chair0", null, new Vector3(2, 0, 1));
		chair.Add<BoxCollider>("size", new Vector3(2, 2, 1));
		chair.Add<ActivityRayCastTriggers>("activityType", ActivityEnum.Sit, "triggerData", new ActivityTriggerData { animalType = AnimalType.Panda, targetID = 0 });
		Chair chairScript = chair.Add<Chair>("chairAnimator", chair.Add<Animator>(), "attachPoint", Make("Seat", chair.transform).transform);
		GameObject activities = Make("Activities");
		ChairActivity chairs = activities.Add<ChairActivity>("chairs", new[] { chairScript }, "attachBackPoint", Make("Room", activities.transform).transform);
		DefaultActivity dragging = activities.Add<DefaultActivity>("cameraToMove", camera, "dragAreaInteractiveObject", activities.transform,
			"activityRayCastTriggers", new List<ActivityRayCastTriggers> { chair.GetComponent<ActivityRayCastTriggers>() },
			"activityCollidersTriggers", new List<ActivityCollidersTriggers>());

		GameObject lever = Make("GravityLever", null, new Vector3(-6, 4, 0));
		lever.Add<BoxCollider>();
		lever.Add<UnityInputDetectorBehaviour>();
		GameObject handle = Make("Handle", lever.transform);
		lever.Add<GravitySwitch>("particleSystemGravityOn", lever.Add<ParticleSystem>("playOnAwake", false), "button", handle,
			"pointON", Make("On", lever.transform, new Vector3(0, -1, 0)).transform, "pointOFF", Make("Off", lever.transform, new Vector3(0, 1, 0)).transform);

		GameObject robot = Make("Robot", null, new Vector3(0, -0.95f, 1.28f));
		robot.Add<BoxCollider>("size", new Vector3(3, 3, 3), "isTrigger", true);
		robot.Add<Rigidbody>("isKinematic", true, "useGravity", false);
		GameObject floor = Make("PyramidTarget", null, new Vector3(-8, -6, 0));
		floor.Add<BoxCollider>("size", new Vector3(4, 1, 4));
		Robot robotScript = robot.Add<Robot>("robotModel", Make("RobotModel", robot.transform), "robotAnimator", robot.Add<Animator>(),
			"parentInteractiveObjectPoint", Make("Objects"), "leftPoint", Make("Left", null, new Vector3(-6, 0, 0)).transform,
			"rightPoint", Make("Right", null, new Vector3(6, 0, 0)).transform, "rebuildSpawnPoint", Make("Spawn", robot.transform, new Vector3(0, 2, 0)).transform);
		List<InteractiveObject> objects = new List<InteractiveObject> { ballScript };
		GameObject pyramid = Pyramid(robot, floor.transform, objects);
		GameObject rebuilt = Pyramid(robot, floor.transform, null);
		Player.Asset(rebuilt);
		robotScript.Set("pyramidPrefab", rebuilt).Set("flowersPrefab", rebuilt);

		GameObject shelves = Make("Shelves");
		GameObject sparkle = Make("Sparkle");
		ParticleSystem sparklePrefab = Player.Asset(sparkle.Add<ParticleSystem>());
		sparkle.SetActive(true);
		shelves.Add<RewardGeneratorInSpaceship>("collectablePrefabs", new[] { ShelfCollectable(CollectableType.Trophy, InteractiveObjectType.Trophy, new Vector3(6, 4, 0), objects) },
			"bagpackPos", Make("Bagpack", shelves.transform), "particleBagpackEffect", sparklePrefab);
		shelves.Add<CollectableLoaderInSpaceship>();

		room.Add<RoomController>("activities", new List<Activity> { dragging, chairs }, "animals", new List<Animal> { animal },
			"interactiveObjects", objects);
		foreach (GameObject go in new[] { room, panda, ball, chair, activities, lever, robot, floor, pyramid, rebuilt }) Woken(go);
		shelves.Wake();
	}

	/// <summary>A collectable on its shelf, hidden until the bag holds it.</summary>
	static Collectable ShelfCollectable(CollectableType type, InteractiveObjectType objectType, Vector3 position, List<InteractiveObject> objects)
	{
		GameObject collectable = Make(type.ToString(), null, position);
		collectable.Add<BoxCollider>();
		collectable.Add<Rigidbody>("isKinematic", true);
		Shelf shelf = Make("Shelf", null, position + new Vector3(0, -0.6f, 0)).Add<Shelf>();
		shelf.gameObject.Wake();
		objects.Add(collectable.Add<InteractiveObject>("drag", collectable.Add<Drag>(), "shelf", shelf, "type", objectType));
		return collectable.Add<Collectable>("_collectableType", type, "_rewardType", RewardType.Collectables);
	}

	/// <summary>
	/// The pyramid: a collectable that breaks into three pieces when dropped on its target; its
	/// model is child 0 and the pieces children 1 to 3.
	/// </summary>
	static GameObject Pyramid(GameObject robot, Transform target, List<InteractiveObject> objects)
	{
		GameObject pyramid = Make("Pyramid", null, new Vector3(-8, -3, 0));
		pyramid.Add<BoxCollider>("isTrigger", true);
		pyramid.Add<Rigidbody>("isKinematic", true);
		pyramid.Add<Collectable>("_collectableType", CollectableType.Pyramid);
		Make("Model", pyramid.transform);
		Transform pieces = Make("Pieces").transform;
		List<ObjectToBreakElement> elements = new List<ObjectToBreakElement>();
		for (int i = 0; i < 3; i++)
		{
			GameObject piece = Make("Piece" + i, pyramid.transform, new Vector3(i - 1, 0, 0));
			piece.Add<BoxCollider>("enabled", false);
			piece.Add<Rigidbody>("isKinematic", true, "useGravity", false);
			Make("Model", piece.transform).Add<BoxCollider>("enabled", false);
			piece.Add<InteractiveObject>("drag", piece.Add<Drag>(), "type", InteractiveObjectType.Pyramid);
			elements.Add(piece.Add<ObjectToBreakElement>("breakObjectType", BreakObjectType.Pyramid, "robot", robot.GetComponent<Robot>()));
		}
		pyramid.Add<ObjectToBreak>("elements", elements, "elementsToFadeOut", new List<ObjectToBreakElement>(), "objectToBreakOnCollision", target,
			"paretElementsToObject", pieces);
		InteractiveObject pyramidObject = pyramid.Add<InteractiveObject>("drag", pyramid.Add<Drag>(), "type", InteractiveObjectType.Pyramid);
		if (objects != null) objects.Add(pyramidObject);
		Woken(pieces.gameObject);
		return pyramid;
	}
}
