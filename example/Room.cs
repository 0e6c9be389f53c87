/*
 * Builds the spaceship room scene. Each animal gets its chair, seat trigger and plate in one pass,
 * and the loop index ties the animal type, the chair and the food ID together. The chairs and seat
 * triggers go to the sitting and dragging activities, and the shelf collectables go to the room
 * controller's object list. The room's breakables and the robot's rebuilt prefabs come from the
 * same builders, ShelfCollectable and Breakable; the prefabs simply get no shelf and no room
 * registration. The roots are gathered in a list and switched on together, while collectables are
 * switched on only below their root.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The spaceship room: the panda, the dog and the monkey (standing until the player drags them),
	/// a chair for each with a plate of food beside it, the drink that the robot takes, the gravity
	/// lever, the TV, the clock, the hyper-jump button that shakes the hull, the shelves whose
	/// collectables (the ball, the balloon, the trophy, the pyramid and the vase) show when the bag
	/// holds them, the robot that rebuilds broken ones, the floor with a back wall that keeps things
	/// within the robot's reach, the in-game UI, and the room controller with its default and chair
	/// activities. The controller comes first, so it is awake before the others ask for it.
	/// </summary>
	public static void Room()
	{
		SceneWithUI(SceneType.SpaceShip);
		Camera camera = Camera.main;
		camera.orthographicSize = 8;
		GameObject room = Make("RoomController");
		GameObject hull = Make("Hull");
		GameObject objectsParent = Make("Objects");

		AnimalType[] animalTypes = { AnimalType.Panda, AnimalType.Dog, AnimalType.Monkey };
		List<Animal> animals = new List<Animal>();
		Chair[] chairs = new Chair[animalTypes.Length];
		List<ActivityRayCastTriggers> seats = new List<ActivityRayCastTriggers>();
		// Roots to switch on at the end; the room controller is first in the list, and the shelves
		// are switched on after the collectables.
		List<GameObject> woken = new List<GameObject> { room, hull, objectsParent };
		for (int i = 0; i < animalTypes.Length; i++)
		{
			// The animals stand in a row at y −4: the panda at x −6, the dog at −8 and the monkey
			// at −10.
			GameObject animal = Make(animalTypes[i].ToString(), null, new Vector3(-6 - 2 * i, -4, 0));
			animal.Add<BoxCollider>();
			animal.Add<Rigidbody>("isKinematic", true);
			animals.Add(animal.Add<Animal>("drag", animal.Add<Drag>(), "animalType", animalTypes[i]));
			// Chairs stand at x −4, 0 and 4, at z 1. Each plate is 1.5 right of and 1 above its
			// chair, so chair 0's plate is at (−2.5, 1, 1).
			GameObject chair = Make("Chair" + i, null, new Vector3(-4 + 4 * i, 0, 1));
			chair.Add<BoxCollider>("size", new Vector3(2, 2, 1));
			// The trigger data pairs chair index i with animalTypes[i] as its target.
			seats.Add(chair.Add<ActivityRayCastTriggers>("activityType", ActivityEnum.Sit, "triggerData", new ActivityTriggerData { animalType = animalTypes[i], targetID = i }));
			chairs[i] = chair.Add<Chair>("chairAnimator", chair.Add<Animator>(), "attachPoint", Make("Seat", chair.transform).transform);
			GameObject plate = Make("Plate" + i, null, chair.transform.position + new Vector3(1.5f, 1, 0));
			// A thin 1.5 by 0.2 collider, lowered 0.5 below the plate's origin.
			plate.Add<BoxCollider>("center", new Vector3(0, -0.5f, 0), "size", new Vector3(1.5f, 0.2f, 1));
			GameObject food = Make("Food" + i, plate.transform);
			food.Add<BoxCollider>("size", new Vector3(0.8f, 0.8f, 0.8f));
			food.Add<Rigidbody>("isKinematic", true);
			food.Add<UnityInputDetectorBehaviour>();
			food.Add<Drag>();
			// The food ID follows the chair index; only food 0 is flagged as the first food item.
			Food foodScript = food.Add<Food>("targetRenderers", new Renderer[] { food.Add<MeshRenderer>() }, "foodParent", plate.transform, "foodID", i, "firstFoodItem", i == 0);
			// Each plate gets its own food, itself as the plate to move to and chair i, with a
			// timer of 2.
			plate.Add<FoodDetection>("foodOnPLate", foodScript, "plateToMoveTo", plate, "chair", chairs[i], "timer", 2f, "inUse", true);
			woken.AddRange(new[] { animal, chair, plate });
		}
		GameObject activities = Make("Activities");
		// The chair array filled in the loop goes to the sitting activity; the seat triggers go to
		// the dragging activity, along with an empty list of collider triggers.
		ChairActivity sitting = activities.Add<ChairActivity>("chairs", chairs, "attachBackPoint", Make("Room", activities.transform).transform);
		DefaultActivity dragging = activities.Add<DefaultActivity>("cameraToMove", camera, "dragAreaInteractiveObject", activities.transform,
			"activityRayCastTriggers", seats, "activityCollidersTriggers", new List<ActivityCollidersTriggers>());

		GameObject lever = Make("GravityLever", null, new Vector3(-6, 4, 0));
		lever.Add<BoxCollider>();
		lever.Add<UnityInputDetectorBehaviour>();
		GameObject handle = Make("Handle", lever.transform);
		lever.Add<GravitySwitch>("particleSystemGravityOn", lever.Add<ParticleSystem>("playOnAwake", false), "button", handle,
			"pointON", Make("On", lever.transform, new Vector3(0, -1, 0)).transform, "pointOFF", Make("Off", lever.transform, new Vector3(0, 1, 0)).transform);

		GameObject tv = Make("TV", null, new Vector3(-11, 3, 1));
		tv.Add<BoxCollider>("size", new Vector3(2, 2, 1));
		tv.Add<UnityInputDetectorBehaviour>();
		// Five channel animation names, starting from channel_00 at index 0.
		tv.Add<ChannelSwitch>("objectAnimator", tv.Add<Animator>(), "animationNames", new List<string> { "channel_00", "channel_01", "channel_02", "channel_03", "channel_04" },
			"startFromChannel", 0, "enableTouchInteraction", true, "isTV", true);
		GameObject clock = Make("Clock", null, new Vector3(-1, 5, 1));
		clock.Add<ClockAnimator>("hours", Make("Hours", clock.transform).transform, "minutes", Make("Minutes", clock.transform).transform,
			"seconds", Make("Seconds", clock.transform).transform, "analogMode", true);
		GameObject hyperJump = Make("HyperJumpButton", null, new Vector3(5, 5, 0));
		hyperJump.Add<BoxCollider>();
		hyperJump.Add<UnityInputDetectorBehaviour>();
		// The hyper-jump button shakes the Hull object; its planet and light-speed lists start
		// empty.
		hyperJump.Add<ControlPanelSwitch>("contorlPanelAnimator", hyperJump.Add<Animator>(), "wrapWindowAnimator", Make("Window", hyperJump.transform).Add<Animator>(),
			"transfromToShake", hull.transform, "planets", new List<PlanetInSpaceShip>(), "lightSpeedParticles", new List<ParticleSystem>());
		woken.AddRange(new[] { activities, lever, tv, clock, hyperJump });

		// The robot has a 3-unit trigger box and a kinematic body without gravity.
		GameObject robot = Make("Robot", null, new Vector3(0, -0.95f, 1.28f));
		robot.Add<BoxCollider>("size", new Vector3(3, 3, 3), "isTrigger", true);
		robot.Add<Rigidbody>("isKinematic", true, "useGravity", false);
		Animator robotAnimator = robot.Add<Animator>();
		Player.AddState(robotAnimator, "eat", 1.5f);
		GameObject floor = Make("Floor", null, new Vector3(0, -6, 0));
		floor.Add<BoxCollider>("size", new Vector3(40, 1, 4));
		// The floor has two colliders: a solid one 1 unit tall, and a trigger 1.2 tall around it
		// that reaches 0.1 beyond each face.
		floor.Add<BoxCollider>("isTrigger", true, "size", new Vector3(40, 1.2f, 4));
		GameObject backWall = Make("BackWall", null, new Vector3(0, 0, 2.5f));
		// A 40×12 wall at z 2.5, behind the robot at z 1.28.
		backWall.Add<BoxCollider>("size", new Vector3(40, 12, 1));
		// One spawn point, 2 above the robot, is given to both the robot and the drink as their
		// rebuild spawn point.
		Transform spawn = Make("Spawn", robot.transform, new Vector3(0, 2, 0)).transform;
		// The left and right points at x −6 and 6 are separate roots, not children of the robot.
		Robot robotScript = robot.Add<Robot>("robotModel", Make("RobotModel", robot.transform), "robotAnimator", robotAnimator,
			"parentInteractiveObjectPoint", objectsParent, "leftPoint", Make("Left", null, new Vector3(-6, 0, 0)).transform,
			"rightPoint", Make("Right", null, new Vector3(6, 0, 0)).transform, "rebuildSpawnPoint", spawn);
		GameObject drink = Make("Drink", null, new Vector3(3, -3, 0));
		drink.Add<BoxCollider>();
		drink.Add<Rigidbody>("isKinematic", true);
		drink.Add<UnityInputDetectorBehaviour>();
		drink.Add<Drag>();
		GameObject drinkModel = Make("Model", drink.transform);
		drinkModel.Add<BoxCollider>();
		drink.Add<Drink>("foodModel", drinkModel, "foodAnimator", drinkModel.Add<Animator>(), "rebuildSpawnPoint", spawn, "paretElementsToObject", objectsParent.transform);
		woken.AddRange(new[] { robot, floor, backWall, drink });

		List<InteractiveObject> objects = new List<InteractiveObject>();
		// The ball, balloon and trophy stay whole, while the pyramid (3 pieces) and the vase (1
		// piece) are made breakable; all five join the objects list through ShelfCollectable.
		Collectable[] collectables = {
			ShelfCollectable(CollectableType.Ball, InteractiveObjectType.Ball, new Vector3(-10, 5, 0), objects),
			ShelfCollectable(CollectableType.Balloon, InteractiveObjectType.Balloon, new Vector3(-8, 5, 0), objects),
			ShelfCollectable(CollectableType.Trophy, InteractiveObjectType.Trophy, new Vector3(6, 4, 0), objects),
			Breakable(ShelfCollectable(CollectableType.Pyramid, InteractiveObjectType.Pyramid, new Vector3(-8, -3, 0), objects), BreakObjectType.Pyramid, 3, robotScript, floor.transform),
			Breakable(ShelfCollectable(CollectableType.Flower_vase, InteractiveObjectType.Flower_vase, new Vector3(-3, -3, 0), objects), BreakObjectType.Flowers, 1, robotScript, floor.transform)
		};
		// The prefabs use the same piece counts as the room's breakables, but they have no shelf
		// and stay out of the room's object list.
		robotScript.Set("pyramidPrefab", RebuiltPrefab(CollectableType.Pyramid, InteractiveObjectType.Pyramid, BreakObjectType.Pyramid, 3, robotScript, floor.transform))
			.Set("flowersPrefab", RebuiltPrefab(CollectableType.Flower_vase, InteractiveObjectType.Flower_vase, BreakObjectType.Flowers, 1, robotScript, floor.transform));

		GameObject shelves = Make("Shelves");
		GameObject sparkle = Make("Sparkle");
		// The sparkle ParticleSystem goes through Player.Asset, and its object is then switched
		// on.
		ParticleSystem sparklePrefab = Player.Asset(sparkle.Add<ParticleSystem>());
		sparkle.SetActive(true);
		shelves.Add<RewardGeneratorInSpaceship>("collectablePrefabs", collectables, "bagpackPos", Make("Bagpack", shelves.transform), "particleBagpackEffect", sparklePrefab);
		shelves.Add<CollectableLoaderInSpaceship>();

		// Added after every animal, activity and object exists; in the activity list, dragging
		// comes before sitting.
		room.Add<RoomController>("activities", new List<Activity> { dragging, sitting }, "animals", animals, "interactiveObjects", objects);
		foreach (GameObject go in woken) Woken(go);
		foreach (Collectable collectable in collectables)
		{
			// Switches on every child but leaves each collectable's root as it is, so its model
			// and pieces are ready while the collectable itself stays hidden.
			foreach (Transform t in collectable.GetComponentsInChildren<Transform>(true)) { if (t != collectable.transform) t.gameObject.SetActive(true); }
		}
		Woken(shelves);
	}

	/// <summary>A collectable, hidden until the bag holds it; on its shelf when it stands in the room.</summary>
	static Collectable ShelfCollectable(CollectableType type, InteractiveObjectType objectType, Vector3 position, List<InteractiveObject> objects)
	{
		// Made at the given position; its shelf goes 0.6 below it.
		GameObject collectable = Make(type.ToString(), null, position);
		collectable.Add<BoxCollider>();
		collectable.Add<Rigidbody>("isKinematic", true);
		Shelf shelf = null;
		// When the list is null, no shelf is made and the object is not added to any list;
		// RebuiltPrefab relies on this.
		if (objects != null)
		{
			shelf = Make("Shelf", null, position + new Vector3(0, -0.6f, 0)).Add<Shelf>();
			shelf.gameObject.Wake();
		}
		InteractiveObject interactiveObject = collectable.Add<InteractiveObject>("drag", collectable.Add<Drag>(), "shelf", shelf, "type", objectType);
		if (objects != null) objects.Add(interactiveObject);
		return collectable.Add<Collectable>("_collectableType", type, "_rewardType", RewardType.Collectables);
	}

	/// <summary>
	/// A collectable that breaks when dropped from height onto the floor, whose trigger reaches just
	/// above its surface; let go lower, it lands whole. Its model is child 0 and its pieces the
	/// children after it, which the robot rebuilds it from.
	/// </summary>
	static Collectable Breakable(Collectable whole, BreakObjectType pieceType, int pieceCount, Robot robot, Transform floor)
	{
		// The model child is made first so that it is child 0, and the pieces follow it.
		Make("Model", whole.transform);
		// The Pieces root is kept apart from the whole, handed over as the parent for its
		// elements, and switched on below.
		Transform pieces = Make("Pieces").transform;
		List<ObjectToBreakElement> elements = new List<ObjectToBreakElement>();
		for (int i = 0; i < pieceCount; i++)
		{
			// Pieces sit at x i − 1 around the whole: −1, 0 and 1 for the pyramid's three, and −1
			// for the vase's single piece.
			GameObject piece = Make(pieceType + "Piece" + i, whole.transform, new Vector3(i - 1, 0, 0));
			// The colliders of the piece and of its model start disabled.
			piece.Add<BoxCollider>("enabled", false);
			piece.Add<Rigidbody>("isKinematic", true);
			Make("Model", piece.transform).Add<BoxCollider>("enabled", false);
			// Pyramid pieces count as Pyramid objects, and every other kind counts as Flowers.
			piece.Add<InteractiveObject>("drag", piece.Add<Drag>(), "type", pieceType == BreakObjectType.Pyramid ? InteractiveObjectType.Pyramid : InteractiveObjectType.Flowers);
			elements.Add(piece.Add<ObjectToBreakElement>("breakObjectType", pieceType, "robot", robot));
		}
		// The floor transform is the object that breaks it on collision; the fade-out list starts
		// empty.
		whole.gameObject.Add<ObjectToBreak>("elements", elements, "elementsToFadeOut", new List<ObjectToBreakElement>(), "objectToBreakOnCollision", floor,
			"paretElementsToObject", pieces);
		Woken(pieces.gameObject);
		return whole;
	}

	/// <summary>The whole object that the robot makes from the pieces, as its prefab holds it.</summary>
	static GameObject RebuiltPrefab(CollectableType type, InteractiveObjectType objectType, BreakObjectType pieceType, int pieceCount, Robot robot, Transform floor)
	{
		// Built at the origin with no shelf and no room registration, made breakable, passed
		// through Player.Asset and then switched on.
		return Woken(Player.Asset(Breakable(ShelfCollectable(type, objectType, Vector3.zero, null), pieceType, pieceCount, robot, floor).gameObject));
	}
}
