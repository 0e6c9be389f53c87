/*
 * Plays the pig TV scene from the hub. It waits for the rocket's "go" trigger, hits the rocket and
 * lets the satellite settle on channel 1 with the pig in its action state. It then drags the dish
 * left to channel 0 at full signal, checks that the pig turns happy, and checks that the pig's
 * happy-idle animation event loads the hub.
 */
using UnityEngine;
using Xunit;

public class PigTVTest
{
	[Fact]
	public void TunedToTheGoodChannelLongEnoughThePigIsHappyAndTheHubLoads()
	{
		World.FromHub(SceneType.PigTv);
		PigTVRocket rocket = Object.FindObjectsOfType<PigTVRocket>()[0];
		Assert.True(Player.RunUntil(() => Player.WasTriggered(rocket.GetComponent<Animator>(), "go"), 120));
		Player.Send(rocket, "OnHit");
		Pig pig = Object.FindObjectsOfType<Pig>()[0];
		Satellite satellite = Satellite.GetInstance();

		Player.Run(300);
		Assert.Equal(1, satellite.GetChannel());
		Assert.Equal(true, Player.AnimatorParameter(pig.GetComponent<Animator>(), "action"));
		Assert.Equal(0f, pig.currentGoodWatchingTime);

		Vector2 dish = Camera.main.WorldToScreenPoint(satellite.transform.position);
		World.Press(dish);
		// Ten 30-pixel steps move the pointer gradually until it is 300 pixels left of the dish,
		// which is the same point the release uses.
		for (int i = 1; i <= 10; i++)
		{
			Player.mousePosition = dish - new Vector2(30 * i, 0);
			Player.Step();
		}
		World.Release(dish - new Vector2(300, 0));
		Assert.Equal(0, satellite.GetChannel());
		Assert.Equal(1f, satellite.GetSignalStrength(), 2);
		Assert.Equal(true, Player.AnimatorParameter(pig.GetComponent<Animator>(), "happy"));
		Player.Send(pig.GetComponent<PigAnimationEvents>(), "pigWatchTVHappyIdle");
		Assert.True(Player.RunUntil(() => Application.loadedLevelName == "hub" && !Loader.IsLoading(), 600));
		World.NoErrors();
	}
}
