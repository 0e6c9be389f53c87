using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The hub ship that the player steers, carrying the customizable spaceship.</summary>
	public static HubShipManager HubShip()
	{
		GameObject ship = Make("HubShip");
		ship.tag = "Player";
		ship.Add<Rigidbody2D>("gravityScale", 0f);
		BoxCollider2D body = ship.Add<BoxCollider2D>("size", new Vector2(2, 2));
		GameObject trigger = Make("MinigameTrigger", ship.transform);
		BoxCollider2D triggerCollider = trigger.Add<BoxCollider2D>("isTrigger", true);
		GameObject graphicPoint = Make("GraphicPoint", ship.transform);
		ShipPhysics physics = ship.Add<ShipPhysics>("acceleration", 3f, "breakSmooth", 2f, "maxSpeed", 40f, "rotationSpeed", 8f);
		HubShipManager manager = ship.Add<HubShipManager>("graphicPoint", graphicPoint.transform, "physics", physics,
			"minigameTriggerCollider", triggerCollider, "mainCollider", body);
		ship.Add<HubShipSoundManager>();
		trigger.Wake();
		graphicPoint.Wake();
		ship.Wake();
		return manager;
	}

	/// <summary>
	/// The whole asteroid: its model, and two parts that wake and scatter when the ship hits it; the
	/// "Asteroid" resource is one too.
	/// </summary>
	static HubAsteroidPart WholeAsteroid(Transform parent)
	{
		GameObject whole = Make("Whole", parent);
		GameObject model = Make("Model", whole.transform);
		HubAsteroidPart[] parts = new HubAsteroidPart[2];
		for (int i = 0; i < parts.Length; i++)
		{
			GameObject part = Make("Part" + i, whole.transform, new Vector3(i - 0.5f, 0, 0));
			part.Add<Rigidbody2D>("isKinematic", true, "gravityScale", 0f);
			part.Add<BoxCollider2D>();
			parts[i] = part.Add<HubAsteroidPart>("collisionPowerMultiplier", 1f);
		}
		whole.Add<Rigidbody2D>("isKinematic", true, "gravityScale", 0f);
		whole.Add<BoxCollider2D>("size", new Vector2(2, 2));
		HubAsteroidPart wholePart = whole.Add<HubAsteroidPart>("wholeAsteroid", model, "smallerParts", parts, "collisionPowerMultiplier", 1f, "canCollideWithSpaceShip", true);
		model.Wake();
		return wholePart;
	}

	/// <summary>An asteroid that shatters when the ship hits it, and comes back whole when its tile wraps.</summary>
	static void Asteroid(Vector3 position)
	{
		GameObject asteroid = Make("Asteroid", null, position);
		HubAsteroidPart whole = WholeAsteroid(asteroid.transform);
		asteroid.Add<HubAsteroidManager>("wholeAsteroid", whole);
		whole.gameObject.Wake();
		asteroid.Wake();
	}

	/// <summary>A worm hiding in the ship's hull at the position, popping out upward.</summary>
	static void Worm(Vector3 position, ShipPhysics target, HubTileSystem tileSystem)
	{
		GameObject worm = Make("Worm", null, position);
		GameObject basePoint = Make("WormBase", worm.transform);
		basePoint.transform.forward = Vector3.up;
		GameObject head = Make("WormHead", basePoint.transform);
		WormHead headScript = head.Add<WormHead>("target", target, "basePoint", basePoint.transform, "tileSystem", tileSystem,
			"material", new Material { mainTexture = new Texture2D(4, 8) }, "popoutLength", 1f, "moveForwardSpeed", 2f, "moveBackSpeed", 1f, "snappingDuration", 1f);
		worm.Add<Worm>("wormHead", headScript);
		Woken(worm);
	}

	/// <summary>A planet that takes the ship into its minigame.</summary>
	static void Planet(SceneType minigame, Vector3 position)
	{
		GameObject planet = Make(minigame + "Planet", null, position);
		planet.Add<BoxCollider2D>("isTrigger", true, "size", new Vector2(4, 4));
		planet.Add<HubMinigameTrigger>("minigame", minigame);
		planet.Wake();
	}

	/// <summary>A hub object that moves with its tile; parallaxed ones need a body to be moved by.</summary>
	static GameObject TileObject(string name, Vector3 position, HubObjectType type = HubObjectType.staticObject)
	{
		GameObject go = Make(name, null, position);
		if (type == HubObjectType.paralaxedObject) go.Add<Rigidbody2D>("isKinematic", true, "gravityScale", 0f);
		go.Add<HubObject>("objectType", type);
		return go;
	}

	/// <summary>
	/// The UFO: it travels its waypoints, and when it breaks down near the ship its alien cries and
	/// its trigger takes the ship into Fix the UFO.
	/// </summary>
	static void UFO(Transform ship, HubTileSystem tileSystem)
	{
		UFOWaypoint[] waypoints = new UFOWaypoint[3];
		Vector3[] points = { new Vector3(-30, 25, 0), new Vector3(30, 25, 0), new Vector3(25, 70, 0) };
		for (int i = 0; i < points.Length; i++) waypoints[i] = Make("Waypoint" + i, null, points[i]).Add<UFOWaypoint>();
		foreach (UFOWaypoint waypoint in waypoints) waypoint.gameObject.Wake();
		GameObject ufo = Make("UFO");
		ufo.Add<Rigidbody2D>("gravityScale", 0f);
		ufo.Add<BoxCollider2D>("isTrigger", true, "enabled", false, "size", new Vector2(4, 2));
		ufo.Add<HubMinigameTrigger>("minigame", SceneType.FixUFO);
		GameObject exhaust = Make("Exhaust", ufo.transform);
		ufo.Add<UFOPhysics>("spaceShip", ship, "tileSystem", tileSystem, "ufoModel", Make("Model", ufo.transform).transform,
			"particles", new[] { exhaust.Add<ParticleSystem>() }, "particlesParentTransform", exhaust.transform, "maxVelocity", 5f);
		ufo.Add<UFOManager>("waypoints", waypoints, "tileSystem", tileSystem,
			"etAnimation", Clips(Make("Alien", ufo.transform), "driveIdle", "cryIdle01", "react01"));
		Woken(ufo);
	}

	/// <summary>
	/// The background, seen by a camera of its own that stays put: scrolling stars, a shooting star,
	/// planets at the screen's edges that slide back as the ship flies, and a rotating sky.
	/// </summary>
	static void Background(Transform ship)
	{
		Camera camera = Make("BackgroundCamera", null, new Vector3(0, 0, -10)).Add<Camera>("orthographic", true, "orthographicSize", 12f);
		camera.gameObject.Wake();
		GameObject background = Make("SpaceBackground", camera.transform, new Vector3(0, 0, 50));
		BackgroundPlanet planet = Player.Asset(Make("BackgroundPlanet").Add<BackgroundPlanet>());
		Woken(planet.gameObject);
		EdgeObjectSpawner planets = Make("BackgroundPlanets", background.transform).Add<EdgeObjectSpawner>("prefabs",
			new List<ObjectSpawnerObject> { planet }, "targetCamera", camera, "maxParticles", 4, "speedRatio", -0.5f);
		GameObject stars = Make("Stars", background.transform);
		stars.Add<MeshRenderer>().sharedMaterial = new Material();
		StarScroll scroll = stars.Add<StarScroll>("positionSource", ship);
		GameObject shooting = Make("ShootingStar", background.transform);
		ShootingStar shootingStar = shooting.Add<ShootingStar>("trailRenderer", shooting.Add<TrailRenderer>(), "starRenderers", new Renderer[0], "camera", camera,
			"durationMinMax", new Vector2(1, 2), "shootingStarIntervalMinMax", new Vector2(2, 4), "minShootingStarTrajectory", new Vector2(5, 2), "maxShootingStarTrajectory", new Vector2(10, 4));
		GameObject sky = Make("Sky", background.transform);
		sky.Add<MeshRenderer>().sharedMaterial = new Material();
		sky.Add<RotatingBackground>();
		background.Add<SpaceBackground>("camera", camera, "bgPlanets", planets, "starScrolls", new[] { scroll }, "shootingStar", shootingStar,
			"ship", ship.GetComponent<Rigidbody2D>(), "speed", new List<float> { 0.01f }, "backgrounds", new List<Renderer> { sky.GetComponent<Renderer>() });
		Make("ThirdLayer").Add<HubThirdLayer>("spaceShip", ship, "spawner", planets).gameObject.Wake();
		GameObject attractor = Make("Attractor", null, new Vector3(0, -30, 5));
		GameObject stream = Make("Stream", attractor.transform);
		stream.Add<ParticleSystem>();
		attractor.Add<Attractor>("system", stream, "startPoints", new[] { Make("Start", attractor.transform).transform });
		Woken(background);
		Woken(attractor);
	}

	/// <summary>
	/// The hub: the ship, the wrapping 4 by 4 grid of 40 unit tiles (laid out as the editor lays it
	/// out) holding the planets of the minigames, an asteroid, a worm, star balls with their goal,
	/// the black hole, stardust, the volcano and the TV; the UFO on its waypoints; the background;
	/// and the camera following the ship. Each tile object stands inside one tile, and each star
	/// ball on the tile that holds it, one of them on the black hole's row.
	/// </summary>
	public static void Hub()
	{
		SceneWithUI(SceneType.Hub);
		Camera camera = Camera.main;
		camera.orthographicSize = 12;
		Ships.Ship();
		HubShipManager ship = HubShip();
		SmoothFollow2 follow = camera.gameObject.AddComponent<SmoothFollow2>();
		follow.target = ship.transform;
		camera.gameObject.Add<CameraZoom>("follower", follow, "transitionTime", 1f, "targetCameraOrtographicSize", 6f);

		Asteroid(new Vector3(10, 0.5f, 0));
		Planet(SceneType.GasStation, new Vector3(20, 15, 0));
		Planet(SceneType.Maze, new Vector3(-20, 15, 0));
		Planet(SceneType.FeedAlien, new Vector3(60, 15, 0));
		Planet(SceneType.PigTv, new Vector3(-60, 15, 0));
		Planet(SceneType.BlackHole, new Vector3(20, 60, 0));
		TileObject("Nebula", new Vector3(-25, -15, 0), HubObjectType.paralaxedObject).Wake();
		GameObject goal = Make("Goal", null, new Vector3(-20, 65, 0));
		goal.Add<BoxCollider2D>("size", new Vector2(3, 3));
		goal.Add<HubStarGoal>("light", Make("Light", goal.transform));
		Woken(goal);
		GameObject blackHole = TileObject("BlackHole", new Vector3(-60, 60, 0));
		blackHole.Add<BoxCollider2D>("size", new Vector2(3, 3));
		blackHole.Add<HubBlackHole>();
		blackHole.Wake();
		GameObject dust = Make("StarDust", null, new Vector3(60, 60, 0));
		dust.Add<StarDust>();
		for (int i = 0; i < 3; i++)
		{
			GameObject particle = Make("Star" + i, dust.transform, new Vector3(i * 2 - 2, 0, 0));
			particle.Add<BoxCollider2D>("isTrigger", true);
			particle.Add<StarDustParticle>("anim", Clips(particle, "stardustDisappear", "stardustAppear", "stardustPulse"));
		}
		Woken(dust);
		GameObject volcano = TileObject("Volcano", new Vector3(55, 25, 0));
		volcano.Add<HubVolcanicPlanet>("lavaMesh", volcano.Add<MeshRenderer>(), "speed", new Vector2(0.001f, 0));
		volcano.Wake();
		GameObject tv = TileObject("TV", new Vector3(-55, 25, 0));
		tv.Add<TVScreenInHub>("renderer", tv.Add<MeshRenderer>());
		tv.Wake();
		foreach (Vector3 at in new[] { new Vector3(-25, 55, 0), new Vector3(-15, 50, 0) })
		{
			Make("SpawnPoint", null, at).Add<HubSpawnPoint>().gameObject.Wake();
		}

		GameObject tilePrefab = Make("HubTile");
		tilePrefab.Add<HubTile>();
		Player.AddResource("HubTile", tilePrefab);
		tilePrefab.SetActive(true);
		GameObject asteroidPrefab = WholeAsteroid(null).gameObject;
		Player.AddResource("Asteroid", asteroidPrefab);
		asteroidPrefab.SetActive(true);
		GameObject tiles = Make("HubTileSystem");
		HubTileSystem tileSystem = tiles.Add<HubTileSystem>("numberOfTilesHorizontal", 4, "numberOfTilesVertical", 4, "tileDefaultSize", 40, "shipTarget", ship.transform);
		Worm(new Vector3(-55, -55, 0), ship.GetComponent<ShipPhysics>(), tileSystem);
		UFO(ship.transform, tileSystem);
		tileSystem.GenerateTiles();
		tiles.Wake();
		foreach (Vector3 at in new[] { new Vector3(-20, 50, 0), new Vector3(-45, 60, 0) })
		{
			GameObject ball = Make("StarBall", tileSystem.GetHubTileContainingPosition(at).transform);
			ball.transform.position = at;
			ball.Add<Rigidbody2D>("gravityScale", 0f);
			ball.Add<BoxCollider2D>();
			ball.Add<HubStarBall>("tileSystem", tileSystem).gameObject.Wake();
		}
		Background(ship.transform);
	}
}
