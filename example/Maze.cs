using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The maze, seen from above: twelve mazes, one chosen at random, each with a wall that a drawn
	/// path stops at; the panda (the model that walks, and the logic object that follows the drawn
	/// path), three stars (hidden until shown) shown one at a time, each holding a plant (the third the reward generator's
	/// reward), the exit, and the way out of the planet. Stars and exit are trigger zones on the
	/// Ignore Raycast layer, so they do not block the drawn path.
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

		GameObject things = Make("MazeThings");
		List<GameObject> mazes = new List<GameObject>();
		for (int i = 0; i < 12; i++)
		{
			GameObject maze = Make("Maze" + (i + 1));
			Make("Wall", maze.transform, new Vector3(0, 1.5f, i % 2 == 0 ? 4 : -4)).Add<BoxCollider>("size", new Vector3(2, 3, 2));
			mazes.Add(maze);
		}
		GameObject ground = Make("Ground", things.transform, new Vector3(0, 1.5f, 0));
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

		List<GameObject> starList = new List<GameObject>();
		for (int i = 0; i < 3; i++)
		{
			GameObject star = Make("Star" + i, things.transform, new Vector3(i * 4 - 4, 1.5f, 0));
			star.layer = 2;
			star.Add<BoxCollider>("isTrigger", true);
			star.Add<MazeStarManager>();
			starList.Add(star);
		}
		GameObject stars = Make("Stars");
		stars.Add<MazeStarsController>("stars", starList, "starsMaxNumber", new List<string> { "1", "2", "3" });
		GameObject exit = Make("Exit", things.transform, new Vector3(8, 1.5f, 0));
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
			"cameraToZoom", camera, "cameraZoomFrom", 20f, "cameraZoomTo", 30f, "gameObjectsToMoveToMaze", things, "spaceship", Spaceship.spaceship.gameObject,
			"objectsToFade", new List<GameObject>(), "planetToRotate", Make("Planet", manager.transform), "enableOnStart", true,
			"mazeStars", new GameObject[0], "scoreStars", new GameObject[0], "mazes", mazes, "wayPoints", new List<GameObject>(), "starsToCollect", 3);
		foreach (GameObject go in mazes) Woken(go);
		Woken(things);
		foreach (GameObject star in starList) star.SetActive(false);
		foreach (GameObject go in new[] { panda, logic, follower, stars, wayOut, manager }) Woken(go);
	}
}
