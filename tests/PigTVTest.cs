using UnityEngine;
using Xunit;

public class PigTVTest
{
	[Fact]
	public void TunedToTheGoodChannelLongEnoughThePigIsHappyAndTheHubLoads()
	{
		World.Reset();
		Ships.CustomizerResource();
		Scenes.LoadingScreen();
		Player.AddLevel("pigtv", Scenes.PigTV);
		Player.AddLevel("hub", () => Scenes.SceneWithUI(SceneType.Hub));
		Player.StartLevel("pigtv");
		Player.Run(70);
		PigTVRocket rocket = Object.FindObjectsOfType<PigTVRocket>()[0];
		Assert.True(Player.WasTriggered(rocket.GetComponent<Animator>(), "go"));
		Player.Send(rocket, "OnHit");
		Pig pig = Object.FindObjectsOfType<Pig>()[0];
		Satellite satellite = Satellite.GetInstance();

		Player.Run(300);
		Assert.Equal(1, satellite.GetChannel());
		Assert.Equal(true, Player.AnimatorParameter(pig.GetComponent<Animator>(), "action"));
		Assert.Equal(0f, pig.currentGoodWatchingTime);

		Vector2 dish = Camera.main.WorldToScreenPoint(satellite.transform.position);
		World.Press(dish);
		for (int i = 1; i <= 10; i++)
		{
			Player.mousePosition = dish - new Vector2(30 * i, 0);
			Player.Step();
		}
		World.Release(dish - new Vector2(300, 0));
		Assert.Equal(0, satellite.GetChannel());
		Assert.Equal(1f, satellite.GetSignalStrength(), 2);
		Assert.Equal(true, Player.AnimatorParameter(pig.GetComponent<Animator>(), "happy"));
		Assert.True(Player.RunUntil(() => Application.loadedLevelName == "hub", 600));
		World.NoErrors();
	}
}
