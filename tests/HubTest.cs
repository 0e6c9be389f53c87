/*
 * Exercises the hub's endless space grid. LoadHub starts the world, loads the hub, waits for
 * loading to end and stores the ship's transform in the static ship field, which each test reads
 * after calling it. Steering holds a finger on a screen point, and the ship moves toward it. The
 * tests check tiles moving around the ship, background planets sliding back, asteroids breaking,
 * each minigame trigger's scene switch, star balls riding their tiles and passing through the
 * black hole into the goal, the volcano's steam sound and the worm's states, whose private fields
 * are read through Get.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HubTest
{
	/// <summary>
	/// Set only by LoadHub, so a test must call LoadHub before reading it.
	/// </summary>
	static Transform ship;

	static void LoadHub()
	{
		World.Start();
		SpaceLoader.LoadScene(SceneType.Hub);
		Assert.True(Player.RunUntil(() => !Loader.IsLoading()));
		ship = HubShipManager.GetInstance().GetShipTransform;
	}

	/// <summary>Holds a finger at the screen point for the frames.</summary>
	static void Steer(Vector2 screen, int frames) { World.Hold(() => screen, frames); }

	[Fact]
	public void ATouchSteersTheShipAndTheGridWrapsAroundIt()
	{
		LoadHub();
		// A finger held at bottom centre for 60 frames must take the ship below y -1.
		Steer(new Vector2(Screen.width / 2, 0), 60);
		Assert.True(ship.position.y < -1, "the ship flew down, to " + ship.position);

		HubObject nebula = Object.FindObjectsOfType<HubObject>().Single(o => o.name == "Nebula");
		// Nebula's start position relative to its parent tile; it is compared again after the long
		// flight, so the offset must not change as the tile moves.
		Vector3 onTile = nebula.GetStartPosition() - nebula.transform.parent.position;
		Steer(new Vector2(Screen.width, Screen.height / 2), 400);
		Assert.True(ship.position.x > 200, "the ship flew right, to " + ship.position);
		Camera background = Object.FindObjectsOfType<Camera>().Single(c => c.name == "BackgroundCamera");
		// Only planets between 10% and 90% across the background camera's view are sampled, and
		// their x positions are kept to compare after five more frames of flying right.
		BackgroundPlanet[] shown = Object.FindObjectsOfType<BackgroundPlanet>().Where(p => background.WorldToViewportPoint(p.transform.position).x is > 0.1f and < 0.9f).ToArray();
		float[] before = shown.Select(p => p.transform.position.x).ToArray();
		Steer(new Vector2(Screen.width, Screen.height / 2), 5);
		Assert.NotEmpty(shown);
		Assert.All(Enumerable.Range(0, shown.Length), i => Assert.True(shown[i].transform.position.x < before[i], "the background planets slide back"));
		Assert.True(Vector3.Distance(onTile, nebula.GetStartPosition() - nebula.transform.parent.position) < 0.01f);
		HubTile[] tiles = Object.FindObjectsOfType<HubTile>();
		// Tiles are 40 units apart (the north neighbour sits 40 above, and two tiles out is 80),
		// so a tile within 20 of the ship on both axes and one more than 40 to its right show the
		// grid followed the ship past x 200.
		Assert.Contains(tiles, t => Mathf.Abs(t.TilePos.x - ship.position.x) <= 20 && Mathf.Abs(t.TilePos.y - ship.position.y) <= 20);
		Assert.True(tiles.Max(t => t.TilePos.x) > ship.position.x + 40);
		// The main camera must stay within 2 units of the ship in x.
		Assert.InRange(Camera.main.transform.position.x - ship.position.x, -2f, 2f);

		// the fourth column goes two tiles out on the side of the centre that the ship is on
		HubTile centre = tiles.OrderBy(t => (t.TilePos - ship.position).sqrMagnitude).First();
		foreach (float side in new[] { -1f, 1f })
		{
			// The ship is put 10 units left, then right, of the centre tile, facing up; two frames
			// later a tile must exist 80 units out on that side.
			HubShipManager.GetInstance().SetPosition(centre.TilePos + new Vector3(10 * side, 0, 0), new Vector2(0, 1));
			Player.Run(2);
			Assert.Contains(tiles, t => t.TilePos == centre.TilePos + new Vector3(80 * side, 0, 0));
		}
		// GetTileNeighbours fills n, which must be the tile 40 units above the centre.
		centre.GetTileNeighbours();
		Assert.Equal(centre.TilePos + new Vector3(0, 40, 0), centre.n.TilePos);
		World.NoErrors();
	}

	[Fact]
	public void AsteroidsShatterOnTheShipAndPlanetsTakeItIn()
	{
		LoadHub();
		HubAsteroidPart whole = Object.FindObjectsOfType<HubAsteroidPart>().Single(p => p.name == "Whole");
		GameObject model = whole.transform.GetChild(0).gameObject;
		// Forty frames of flying right run the ship into the whole asteroid: its model child is
		// hidden and exactly two parts named Part... are moving.
		Steer(new Vector2(Screen.width, Screen.height / 2), 40);
		Assert.False(model.activeSelf);
		Assert.Equal(2, Object.FindObjectsOfType<HubAsteroidPart>().Count(p => p.name.StartsWith("Part") && p.GetComponent<Rigidbody2D>().velocity.magnitude > 0));
		HubAsteroidManager asteroid = whole.GetComponentInParent<HubAsteroidManager>();
		Assert.True((bool)asteroid.Get("isCrashed"));
		Steer(new Vector2(Screen.width, Screen.height / 2), 300);
		// After 300 more frames the Whole part compares equal to null while the asteroid again has
		// a HubAsteroidPart child.
		Assert.True(whole == null && asteroid.GetComponentInChildren<HubAsteroidPart>() != null);

		World.NoErrors();
	}

	[Fact]
	public void EachPlanetAndTheBrokenUFOTakeTheShipIntoTheirMinigameAndBackLeadsHome()
	{
		foreach (SceneType minigame in new[] { SceneType.GasStation, SceneType.Maze, SceneType.FeedAlien, SceneType.PigTv, SceneType.BlackHole, SceneType.FixUFO })
		{
			LoadHub();
			// Triggers are named after the scene plus "Planet", except the UFO, whose trigger is
			// "UFO"; its collider only turns on once the UFO breaks down, which may take up to
			// 3000 frames.
			Transform planet = Object.FindObjectsOfType<HubMinigameTrigger>().Single(t => t.name == (minigame == SceneType.FixUFO ? "UFO" : minigame + "Planet")).transform;
			if (minigame == SceneType.FixUFO) Assert.True(Player.RunUntil(() => planet.collider2D.enabled, 3000), "the UFO broke down");
			// The ship is placed 8 units left of the trigger facing right, and the finger is held
			// on the trigger for 200 frames to fly it in.
			HubShipManager.GetInstance().SetPosition(planet.position + new Vector3(-8, 0, 0), new Vector2(1, 0));
			World.Hold(() => Camera.main.WorldToScreenPoint(planet.position), 200);
			// The level name is the lower-case SceneType name, for example "gasstation" for
			// GasStation.
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == minigame.ToString().ToLower()), minigame + " was reached");
			Assert.Equal(minigame, SpaceLoader.GetCurrentScene());
			Assert.True(Player.RunUntil(() => !Loader.IsLoading()));
			Player.Run(10);
			World.Tap(InGameUI.inGameUI.uiCamera.WorldToScreenPoint(InGameUI.inGameUI.GetComponentInChildren<UIStillImage>().transform.position));
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == "hub" && !Loader.IsLoading()), "Back in " + minigame);
		}
		World.NoErrors();
	}

	[Fact]
	public void AStarBallRidesItsTileAcrossTheGridAndBack()
	{
		LoadHub();
		// The ball starts at (-20, 50, 0) and sits 10 units below its tile, so the tile is at
		// (-20, 60, 0) and the ball must always equal the tile's position plus (0, -10, 0).
		Vector3 start = new Vector3(-20, 50, 0), onTile = new Vector3(0, -10, 0);
		HubStarBall ball = HubStarBall.GetAllBalls().Single(b => b.MyTransform.position == start);
		Transform tile = Object.FindObjectsOfType<HubTile>().Single(t => t.TilePos == start - onTile).transform;
		// Steering toward the bottom-left corner in bursts of five frames, up to 40 bursts, stops
		// as soon as the tile has moved; then the ball must still sit at its offset from the tile.
		for (int i = 0; i < 40 && tile.position == start - onTile; i++) Steer(Vector2.zero, 5);
		Assert.NotEqual(start - onTile, tile.position);
		Assert.Equal(tile.position + onTile, ball.MyTransform.position);
		// Steering toward the top-right corner, up to 80 bursts, until the tile is back at (-20,
		// 60, 0) puts the ball back on its start.
		for (int i = 0; i < 80 && tile.position != start - onTile; i++) Steer(new Vector2(Screen.width, Screen.height), 5);
		Assert.Equal(start, ball.MyTransform.position);
		World.NoErrors();
	}

	[Fact]
	public void TheShipPushesAStarBallIntoTheBlackHoleAndTheBallThatComesBackIntoTheGoal()
	{
		LoadHub();
		// The ship starts at (-37, 60, 0) facing left; after one frame the ball used is the one
		// level with the black hole's y.
		HubShipManager.GetInstance().SetPosition(new Vector3(-37, 60, 0), new Vector2(-1, 0));
		Player.Step();
		Transform blackHole = Object.FindObjectsOfType<HubBlackHole>().Single().transform;
		HubStarBall ball = HubStarBall.GetAllBalls().Single(b => b.MyTransform.position.y == blackHole.position.y);
		World.Hold(() => Camera.main.WorldToScreenPoint(blackHole.position), 30);
		// IsFree turns false while the black hole holds the ball (up to 200 frames) and true again
		// once it comes back (up to 300), at a spawn point and parented to a tile.
		Assert.True(Player.RunUntil(() => !ball.IsFree(), 200), "the black hole swallowed the ball");
		Assert.True(Player.RunUntil(() => ball.IsFree(), 300), "the ball came back");
		Assert.Contains(Object.FindObjectsOfType<HubSpawnPoint>(), p => p.transform.position == ball.MyTransform.position);
		Assert.NotNull(ball.MyTransform.parent.GetComponent<HubTile>());

		HubStarGoal goal = Object.FindObjectsOfType<HubStarGoal>()[0];
		Transform light = goal.transform.GetChild(0);
		Vector3 above = ball.MyTransform.position + new Vector3(0, 20, 0);
		// The ship is put 3 units under the ball facing up, and the finger is held 20 units above
		// the ball, so the ship pushes it upward.
		HubShipManager.GetInstance().SetPosition(ball.MyTransform.position - new Vector3(0, 3, 0), new Vector2(0, 1));
		World.Hold(() => Camera.main.WorldToScreenPoint(above), 100);
		Assert.False(ball.IsFree());
		// Up to 200 frames are allowed for the goal's first child to reach a local scale of one.
		Assert.True(Player.RunUntil(() => light.localScale == Vector3.one, 200), "the goal lights up");
		World.NoErrors();
	}

	[Fact]
	public void TheVolcanoSteamsAgainWhenTheShipComesBack()
	{
		LoadHub();
		HubVolcanicPlanet volcano = Object.FindObjectsOfType<HubVolcanicPlanet>().Single();
		FMOD.Studio.EventInstance steam = FMOD_StudioSystem.instance.created.Last(e => e.path == "event:/SFX/hub/hubVolcanoSteam");
		// Four stops, 300 frames each: 5 units right of the volcano the steam plays, at -40 and at
		// (-80, -50) it is stopped, and back at 5 it plays again; the volcano is active only at
		// the stops where the y offset is 0.
		foreach (Vector3 offset in new[] { new Vector3(5, 0, 0), new Vector3(-40, 0, 0), new Vector3(-80, -50, 0), new Vector3(5, 0, 0) })
		{
			HubShipManager.GetInstance().SetPosition(volcano.transform.position + offset, new Vector2(1, 0));
			Player.Run(300);
			Assert.Equal(offset.x == 5 ? FMOD.Studio.PLAYBACK_STATE.PLAYING : FMOD.Studio.PLAYBACK_STATE.STOPPED, steam.state);
			Assert.Equal(offset.y == 0, volcano.gameObject.activeInHierarchy);
		}
		World.NoErrors();
	}

	[Fact]
	public void TheWormChasesAndPunchesTheShipThenRetractsAtItsSpeedAlongItsLinesAndStaysDeactivated()
	{
		LoadHub();
		// No worm exists until the ship is put at (-40, -40, 0) and one frame has run.
		Assert.Empty(Object.FindObjectsOfType<Worm>());
		HubShipManager.GetInstance().SetPosition(new Vector3(-40, -40, 0), new Vector2(-1, -1));
		Player.Step();
		Worm worm = Object.FindObjectsOfType<Worm>().Single();
		WormHead head = worm.GetComponentInChildren<WormHead>();
		Vector3 wormBase = worm.transform.position;
		HubShipManager.GetInstance().SetPosition(wormBase + new Vector3(2, 1, 0), new Vector2(1, 0));
		// With the ship 2 right and 1 up from the base, the head must reach Snapping within 600
		// frames and then MovingBack within 200.
		Assert.True(Player.RunUntil(() => head.Get("state").ToString() == "Snapping", 600));
		Assert.True(Player.RunUntil(() => head.Get("state").ToString() == "MovingBack", 200));
		HubShipManager.GetInstance().SetPosition(wormBase + new Vector3(30, 0, 0), new Vector2(1, 0));
		float before = Vector3.Distance(head.transform.position, wormBase);
		Player.Run(30);
		// With the ship moved 30 units away, the head must come 0.1 to 0.55 units closer to the
		// base over 30 frames, which keeps the retract speed within range.
		float retracted = before - Vector3.Distance(head.transform.position, wormBase);
		Assert.InRange(retracted, 0.1f, 0.55f);
		Assert.Equal(0.5f, ((Vectrosity.VectorLine)head.Get("currentLine").Get("line")).textureScale);

		// fully retracted, it pops out again, and follows the ship across its tile's edge
		Assert.True(Player.RunUntil(() => head.Get("state").ToString() == "Hidden", 2000));
		HubShipManager.GetInstance().SetPosition(wormBase + new Vector3(2, 1, 0), new Vector2(1, 0));
		Assert.True(Player.RunUntil(() => head.Get("state").ToString() == "Following", 600));
		// Placing the ship 22 units right makes the head follow it across its tile's edge, so
		// while it moves back it holds two lines.
		HubShipManager.GetInstance().SetPosition(wormBase + new Vector3(22, 2, 0), new Vector2(1, 0));
		Assert.True(Player.RunUntil(() => head.Get("state").ToString() == "MovingBack", 2000));
		Assert.Equal(2, ((System.Collections.IList)head.Get("lines")).Count);
		HubShipManager.GetInstance().SetPosition(wormBase + new Vector3(30, 30, 0), new Vector2(1, 0));
		float farthest = 0;
		// The head's farthest distance from the base is recorded every frame until it hides, and
		// it must lie between 1 and 21.
		Assert.True(Player.RunUntil(() => { farthest = Mathf.Max(farthest, Vector3.Distance(head.transform.position, wormBase)); return head.Get("state").ToString() == "Hidden"; }, 3000));
		Assert.InRange(farthest, 1, 21);
		// After Deactivate, 300 frames with the ship right at the base must leave the state at
		// Deactivated.
		head.Deactivate();
		HubShipManager.GetInstance().SetPosition(wormBase + new Vector3(1, 1, 0), new Vector2(1, 0));
		Player.Run(300);
		Assert.Equal("Deactivated", head.Get("state").ToString());
		World.NoErrors();
	}
}
