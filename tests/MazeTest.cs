/*
 * Plays the maze minigame. All uncollected rewards except one spaceship customization are first
 * marked as already in the bag, so that customization must be the maze's random reward. Draw acts
 * as one finger: it presses on the panda, moves in 30 steps to the target, lifts, then clears all
 * touches, and it returns the scene's MazeMoveManager holding the drawn path. A path drawn through
 * the wall stops short of it, then the three stars are collected in turn. That leaves three
 * Plant_GasStation rewards and the customization saved, and a path to (9, 1.5, 0) walks the panda
 * out to the hub.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MazeTest
{
	/// <summary>A finger drawing from the panda to the point on the maze's floor; the panda then walks it.</summary>
	static MazeMoveManager Draw(Vector3 to)
	{
		// Both ends are projected with the main camera, because the panda and the target are world
		// points on the maze floor.
		Vector2 from = Camera.main.WorldToScreenPoint(MazePandaController.instance.GetShipTransform.position);
		Vector2 end = Camera.main.WorldToScreenPoint(to);
		Player.SetTouches(Player.Finger(0, from, TouchPhase.Began));
		Player.Step();
		for (int i = 1; i <= 30; i++)
		{
			Player.SetTouches(Player.Finger(0, Vector3.Lerp(from, end, i / 30f), TouchPhase.Moved));
			Player.Step();
		}
		Player.SetTouches(Player.Finger(0, end, TouchPhase.Ended));
		Player.Step();
		// Clearing the touches means the following frames see no finger at all.
		Player.SetTouches();
		return Object.FindObjectsOfType<MazeMoveManager>()[0];
	}

	[Fact]
	public void APathStopsAtWallsThePandaWalksItCollectsTheStarsAndTheExitLeavesForTheHub()
	{
		World.Start();
		RewardLoaderSaver saver = RewardLoaderSaver.GetInstance();
		// The first uncollected reward that loads as a SpaceshipCustomization is kept back; every
		// other one is saved as AlreadyInTheBag.
		string look = saver.GetUncollectRewards().First(r => Resources.Load<Reward>("rewards/" + r) is SpaceshipCustomization);
		foreach (string reward in saver.GetUncollectRewards().Where(r => r != look)) saver.SaveReward(Resources.Load<Reward>("rewards/" + reward), RewardCollectStatus.AlreadyInTheBag);
		World.Load(SceneType.Hub);
		World.Load(SceneType.Maze);
		Player.Run(60);
		Transform wall = Object.FindObjectsOfType<BoxCollider>().Single(c => c.name == "Wall").transform;
		Vector3 beyond = wall.position + new Vector3(2, 0, 0);
		MazeMoveManager path = Draw(beyond);
		Assert.True(path.LinePoints.Count > 5);
		// The path must end more than 0.4 units left of the wall even though the finger went 2
		// units past it.
		Assert.True(path.LinePoints.Last().x < wall.position.x - 0.4f, "the path stopped at the wall, at " + path.LinePoints.Last());
		Player.Run(120);

		for (int star = 1; star <= 3; star++)
		{
			// Only one star has its collider enabled at a time, and Single fails if none or
			// several do.
			MazeStarManager next = Object.FindObjectsOfType<MazeStarManager>().Single(s => s.collider.enabled);
			Draw(next.transform.position);
			// Each star gets up to 600 frames for the panda to walk there, and the collected count
			// must then equal the star's number.
			Assert.True(Player.RunUntil(() => MazeMinigameManager.instance.CollectedStars == star, 600), "star " + star + " collected");
		}
		// After the three stars the saved Plant_GasStation count is 3.
		Assert.Equal(3, saver.GetRewardDictionary<PlantType>()[PlantType.Plant_GasStation]);
		Assert.Equal(look, MazeMinigameManager.instance.RewardGenerator.RandomReward.GetRewardSubtypeString());
		Assert.Contains(look, saver.GetAllRewardsDictionary().Keys);
		Draw(new Vector3(9, 1.5f, 0));
		// The panda gets up to 1200 frames to walk to (9, 1.5, 0), and reaching it must start
		// loading the hub.
		Assert.True(Player.RunUntil(() => Loader.IsLoading(), 1200), "the panda walked to " + MazePandaController.instance.GetShipTransform.position);
		Assert.True(Player.RunUntil(() => Application.loadedLevelName == "hub" && !Loader.IsLoading()));
		World.NoErrors();
	}
}
