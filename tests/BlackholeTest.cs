using System.Linq;
using UnityEngine;
using Xunit;

public class BlackholeTest
{
	[Fact]
	public void CrashingIntoAPlantCollectsItTheBubbleGivesARewardAndTheMagnetPullsHarderNear()
	{
		// Runs the black hole level from the hub in one pass. Holding the screen's right-middle
		// point must collect exactly one reward, and tapping a bubble must collect another and
		// switch off its collider. The magnet's speed after one fixed step must be larger with the
		// ship 2 units away than with it 7 units away. Three props must each react after the ship
		// is moved onto them. Tapping the UI still image must then load the hub, with the
		// World.NoErrors check at the end.
		World.FromHub(SceneType.BlackHole);
		RewardLoaderSaver saver = RewardLoaderSaver.GetInstance();
		// The later checks count down from this starting number, so rewards already uncollected
		// before the run don't matter.
		int uncollected = saver.GetUncollectRewards().Count;

		Vector2 right = new Vector2(Screen.width, Screen.height / 2);
		World.Hold(() => right, 60);
		// The dictionary's values summing to 1 means the hold collected exactly one reward.
		Assert.Equal(1, saver.GetAllRewardsDictionary().Values.Sum());
		Assert.Equal(uncollected - 1, saver.GetUncollectRewards().Count);

		BlackholeBubble bubble = Object.FindObjectsOfType<BlackholeBubble>()[0];
		World.Tap(Camera.main.WorldToScreenPoint(bubble.transform.position));
		Assert.Equal(uncollected - 2, saver.GetUncollectRewards().Count);
		Assert.False(bubble.collider2D.enabled);

		Rigidbody2D magnet = Object.FindObjectsOfType<BlackholeMagnet>()[0].rigidbody2D;
		Transform ship = HubShipManager.GetInstance().transform;
		float[] pulls = new float[2];
		float[] distances = { 2, 7 };
		for (int i = 0; i < 2; i++)
		{
			ship.position = magnet.transform.position + new Vector3(distances[i], 0, 0);
			// Zeroing the velocity first means the speed read after one fixed step is that step's
			// pull alone, at 2 and then 7 units.
			magnet.velocity = Vector2.zero;
			Player.Step(Time.fixedDeltaTime);
			pulls[i] = magnet.velocity.magnitude;
		}
		Assert.True(pulls[0] > pulls[1] && pulls[1] > 0, "near " + pulls[0] + ", far " + pulls[1]);

		foreach (string prop in new[] { "DiscoBall", "Elephant", "FakeTeeth" })
		{
			BlackholeParticleManager p = Object.FindObjectsOfType<BlackholeParticleManager>().First(o => o.name.StartsWith(prop));
			p.Activate();
			// Each prop is activated and placed 6 units to the ship's right, then given one step
			// before the ship jumps onto it for a fixed step.
			p.transform.position = ship.position + new Vector3(6, 0, 0);
			Player.Step();
			ship.position = p.transform.position;
			Player.Step(Time.fixedDeltaTime);
		}
		Assert.Contains((GameObject[])Object.FindObjectsOfType<BlackholeDiscoball>()[0].Get("lights"), light => !light.activeSelf);
		Assert.Equal("elebeingHit", Player.PlayingAnimation(Object.FindObjectsOfType<BlackholeElephant>()[0].animation));
		Assert.Equal(1, (int)Object.FindObjectsOfType<BlackholeYourGrandmasTeeth>()[0].Get("animationCounter"));

		World.Tap(InGameUI.inGameUI.uiCamera.WorldToScreenPoint(InGameUI.inGameUI.GetComponentInChildren<UIStillImage>().transform.position));
		// RunUntil must return true, which here means the hub level has loaded and loading has
		// finished.
		Assert.True(Player.RunUntil(() => Application.loadedLevelName == "hub" && !Loader.IsLoading()));
		World.NoErrors();
	}
}
