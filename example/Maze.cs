using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The maze, seen from above: the panda (the model that walks, and the logic object that
	/// follows the drawn path), one star holding a plant, the exit, and the way out of the planet.
	/// The star and the exit are trigger zones on the Ignore Raycast layer, so they do not block
	/// the drawn path.
	/// </summary>
	public static void Maze()
	{
		SceneWithUI<MazeMinigame>(SceneType.Maze);
		Camera camera = Camera.main;
		camera.orthographicSize = 10;
		camera.transform.position = new Vector3(0, 20, 0);
		camera.transform.eulerAngles = new Vector3(90, 0, 0);
		Ships.ShipLevel(SpaceshipParticleType.Particle02);
		InGameUI.inGameUI.GetComponentInChildren<UIStillImage>().gameObject.AddComponent<UnityInputDetectorBehaviour>();

		GameObject maze = Make("Maze1");
		GameObject ground = Make("Ground", maze.transform, new Vector3(0, 1.5f, 0));
		MouseProjection projection = ground.Add<MouseProjection>();

		GameObject panda = Make("PandaModel", null, new Vector3(-8, 1.5f, 0));
		panda.tag = "Player";
		panda.Add<BoxCollider>();
		panda.Add<Rigidbody>("isKinematic", true, "useGravity", false);
		panda.Add<MazePandaController>();
		NavMeshAgent agent = panda.Add<NavMeshAgent>("speed", 6f);
		GameObject logic = Make("PandaPath", null, panda.transform.position);
		logic.Add<BoxCollider>();
		logic.Add<LineRenderer>();
		GameObject touch = Make("PandaTouch", panda.transform);
		touch.Add<BoxCollider>("size", new Vector3(3, 3, 3));
		touch.Add<MazeUnityInputDetectorBehaviour>();
		MazeMoveManager mover = logic.Add<MazeMoveManager>("shipSpeed", 6f, "touchDetectorObj", touch, "UIBACK", InGameUI.inGameUI.GetComponentInChildren<UnityInputDetectorBehaviour>(),
			"mouseProjection", projection, "myTransform", logic.transform, "distFromLogicObjToMoveModel", 3f, "myModelToMove", panda.transform,
			"particleEndTheline", logic.Add<ParticleSystem>("playOnAwake", false));
		GameObject follower = Make("AvoidWalls");
		follower.Add<MazeAvoidWallController>("objToFollow", logic, "navMeshAgent", agent);

		GameObject star = Make("Star", maze.transform, new Vector3(0, 1.5f, 0));
		star.layer = 2;
		star.Add<BoxCollider>("isTrigger", true);
		star.Add<MazeStarManager>();
		GameObject stars = Make("Stars");
		stars.Add<MazeStarsController>("stars", new List<GameObject> { star }, "starsMaxNumber", new List<string> { "1" });
		GameObject exit = Make("Exit", maze.transform, new Vector3(8, 1.5f, 0));
		exit.layer = 2;
		exit.Add<BoxCollider>("isTrigger", true);
		exit.Add<MazeExitTrigger>();

		GameObject idle = Make("PickedFlowerIdle");
		idle.Add<ParticleSystem>();
		Player.AddResource("PickedFlowerIdle", idle);
		idle.SetActive(true);
		GameObject wayOut = Make("WayOut");
		wayOut.Add<MazeWayOut>("wayOutAnimation", Clips(wayOut, "MoveOutOfThePlanet"));
		GameObject manager = Make("MazeManager");
		manager.Add<MazeMinigameManager>("rewardGenerator", Make("Rewards", manager.transform).Add<RewardGenerator>(), "mazeMoveManager", mover, "mazeWayOut", wayOut.GetComponent<MazeWayOut>(),
			"cameraToZoom", camera, "cameraZoomFrom", 20f, "cameraZoomTo", 30f, "gameObjectsToMoveToMaze", Make("MazeThings", manager.transform), "spaceship", Spaceship.spaceship.gameObject,
			"objectsToFade", new List<GameObject>(), "planetToRotate", Make("Planet", manager.transform), "enableOnStart", true, "enableMazeSelection", true, "SelectMazeToGenerate", 1,
			"mazeStars", new GameObject[0], "scoreStars", new GameObject[0], "mazes", new List<GameObject> { maze }, "wayPoints", new List<GameObject>(), "starsToCollect", 1);
		foreach (GameObject go in new[] { maze, panda, logic, follower, stars, wayOut, manager }) Woken(go);
		star.SetActive(false);
	}
}
