using System.Linq;
using UnityEngine;
using Xunit;

public class BlackholeTest
{
	[Fact]
	public void CrashingIntoAPlantCollectsItTheBubbleGivesARewardAndTheMagnetPullsHarderNear()
	{
		World.Reset();
		Ships.CustomizerResource();
		Scenes.Rewards();
		Player.AddLevel("blackhole", Scenes.Blackhole);
		Player.StartLevel("blackhole");
		Player.Step();
		RewardLoaderSaver saver = RewardLoaderSaver.GetInstance();
		int uncollected = saver.GetUncollectRewards().Count;

		Vector2 right = new Vector2(Screen.width, Screen.height / 2);
		World.Hold(() => right, 60);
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
			magnet.velocity = Vector2.zero;
			Player.Step(Time.fixedDeltaTime);
			pulls[i] = magnet.velocity.magnitude;
		}
		Assert.True(pulls[0] > pulls[1] && pulls[1] > 0, "near " + pulls[0] + ", far " + pulls[1]);
		Application.LoadLevel("blackhole");
		Player.Step();
		World.NoErrors();
	}
}
