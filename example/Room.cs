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

		room.Add<RoomController>("activities", new List<Activity> { dragging, chairs }, "animals", new List<Animal> { animal },
			"interactiveObjects", new List<InteractiveObject> { ballScript });
		foreach (GameObject go in new[] { room, panda, ball, chair, activities, lever }) Woken(go);
	}
}
