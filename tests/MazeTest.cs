using UnityEngine;
using Xunit;

public class MazeTest
{
	[Fact]
	public void APathDrawnFromThePandaIsWalkedTheStarCollectedAndTheExitLeavesForTheHub()
	{
		World.Reset();
		Ships.CustomizerResource();
		Scenes.LoadingScreen();
		Scenes.Rewards();
		Player.AddLevel("garage", () => Ships.ShipLevel(SpaceshipParticleType.Particle02));
		Player.AddLevel("maze", Scenes.Maze);
		Player.AddLevel("hub", () => Scenes.SceneWithUI(SceneType.Hub));
		Player.StartLevel("garage");
		Player.Step();
		SpaceLoader.LoadScene(SceneType.Maze);
		Assert.True(Player.RunUntil(() => !Loader.IsLoading()));
		Player.Run(60);

		Transform panda = MazePandaController.instance.GetShipTransform;
		Vector2 from = Camera.main.WorldToScreenPoint(panda.position);
		Vector2 to = Camera.main.WorldToScreenPoint(new Vector3(9, 1.5f, 0));
		Player.SetTouches(Player.Finger(0, from, TouchPhase.Began));
		Player.Step();
		for (int i = 1; i <= 30; i++)
		{
			Player.SetTouches(Player.Finger(0, Vector3.Lerp(from, to, i / 30f), TouchPhase.Moved));
			Player.Step();
		}
		Player.SetTouches(Player.Finger(0, to, TouchPhase.Ended));
		Player.Step();
		Player.SetTouches();
		Assert.True(Object.FindObjectsOfType<MazeMoveManager>()[0].LinePoints.Count > 10);

		Assert.True(Player.RunUntil(() => Loader.IsLoading(), 1200), "the panda walked to " + panda.position);
		Assert.Equal(1, MazeMinigameManager.instance.CollectedStars);
		Assert.Equal(1, RewardLoaderSaver.GetInstance().GetRewardDictionary(typeof(Plant))["Plant_GasStation"]);
		Assert.True(Player.RunUntil(() => Application.loadedLevelName == "hub"));
		World.NoErrors();
	}
}
