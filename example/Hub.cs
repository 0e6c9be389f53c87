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

	/// <summary>An asteroid that shatters into two parts when the ship hits it.</summary>
	static void Asteroid(Vector3 position)
	{
		GameObject asteroid = Make("Asteroid", null, position);
		asteroid.Add<HubAsteroidManager>();
		GameObject whole = Make("Whole", asteroid.transform);
		GameObject model = Make("Model", whole.transform);
		HubAsteroidPart[] parts = new HubAsteroidPart[2];
		for (int i = 0; i < parts.Length; i++)
		{
			GameObject part = Make("Part" + i, asteroid.transform, new Vector3(i - 0.5f, 0, 0));
			part.Add<Rigidbody2D>("isKinematic", true, "gravityScale", 0f);
			part.Add<BoxCollider2D>();
			parts[i] = part.Add<HubAsteroidPart>("collisionPowerMultiplier", 1f);
		}
		whole.Add<Rigidbody2D>("isKinematic", true, "gravityScale", 0f);
		whole.Add<BoxCollider2D>("size", new Vector2(2, 2));
		asteroid.GetComponent<HubAsteroidManager>().Set("wholeAsteroid", whole.Add<HubAsteroidPart>("wholeAsteroid", model, "smallerParts", parts,
			"collisionPowerMultiplier", 1f, "canCollideWithSpaceShip", true));
		model.Wake();
		whole.Wake();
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
			"material", new Material { mainTexture = new Texture2D(4, 4) }, "popoutLength", 1f, "moveForwardSpeed", 2f, "moveBackSpeed", 1f, "snappingDuration", 1f);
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

	/// <summary>
	/// The hub: the ship, an asteroid, the gas station planet, a worm, the wrapping 4 by 4 grid of 40 unit
	/// tiles (laid out as the editor lays it out) and the camera following the ship.
	/// </summary>
	public static void Hub()
	{
		SceneWithUI(SceneType.Hub);
		Camera.main.orthographicSize = 12;
		Ships.Ship();
		HubShipManager ship = HubShip();
		Camera.main.gameObject.AddComponent<SmoothFollow2>().target = ship.transform;
		Asteroid(new Vector3(10, 0, 0));
		Planet(SceneType.GasStation, new Vector3(0, 15, 0));
		GameObject nebula = Make("Nebula", null, new Vector3(-25, -15, 0));
		nebula.Add<Rigidbody2D>("isKinematic", true, "gravityScale", 0f);
		nebula.Add<HubObject>("objectType", HubObjectType.paralaxedObject).gameObject.Wake();

		GameObject tilePrefab = Make("HubTile");
		tilePrefab.Add<HubTile>();
		Player.AddResource("HubTile", tilePrefab);
		tilePrefab.SetActive(true);
		GameObject tiles = Make("HubTileSystem");
		HubTileSystem tileSystem = tiles.Add<HubTileSystem>("numberOfTilesHorizontal", 4, "numberOfTilesVertical", 4, "tileDefaultSize", 40, "shipTarget", ship.transform);
		Worm(new Vector3(-10, -10, 0), ship.GetComponent<ShipPhysics>(), tileSystem);
		tileSystem.GenerateTiles();
		tiles.Wake();
	}
}
