/*
 * Plays the gas station minigame, entered from the hub. After the fly-in the ship's gas hole
 * becomes touchable and the panda starts looking around. Tapping the raccoon sets its trigger, and
 * tapping the extinguisher starts its smoke and makes the raccoon step back. The nozzle is then
 * put into the hole and pulled out before pouring begins, which must leave nothing locked. Put in
 * again, it turns the pump on and locks both hole and nozzle. The gauge texture fills until
 * isGasFull, the panda says bye, the nozzle unlocks and the ship flies out to the hub.
 */
using UnityEngine;
using Xunit;

public class GasStationTest
{
	[Fact]
	public void TheNozzleInTheGasHoleFillsTheTankAndTheShipLeaves()
	{
		World.FromHub(SceneType.GasStation);
		Player.Run(130);
		SpaceshipFlyInLogic flyIn = Spaceship.spaceship.GetComponent<SpaceshipFlyInLogic>();
		Assert.Equal("FlyIn", Player.PlayingAnimation(Spaceship.spaceship.animation));
		Player.Send(flyIn, "SpaceShipFlyInFinished");
		GasHole hole = Spaceship.spaceship.GetGasHole();
		Assert.True(hole.collider.enabled);
		Player.Send(Object.FindObjectsOfType<PandaInStation>()[0], "FliesOutFinished");
		Assert.True(Object.FindObjectsOfType<PandaInStation>()[0].GetComponentInChildren<LookController>().isLooking);

		Fireextinguisher extinguisher = Object.FindObjectsOfType<Fireextinguisher>()[0];
		RacoonInGasstation raccoon = Object.FindObjectsOfType<RacoonInGasstation>()[0];
		World.Tap(World.OnScreen(raccoon));
		Assert.True(Player.WasTriggered(raccoon.GetComponent<Animator>(), "Touched"));
		// lastFingerID is read through Get and must be -1 after the raccoon tap.
		Assert.Equal(-1, (int)Object.FindObjectsOfType<PandaInStation>()[0].GetComponentInChildren<LookController>().Get("lastFingerID"));
		ParticleSystem smoke = extinguisher.GetComponentInChildren<ParticleSystem>();
		Assert.False(smoke.isPlaying);
		World.Tap(World.OnScreen(extinguisher));
		Assert.True(Player.WasTriggered(extinguisher.animator, "Touched"));
		Assert.True(smoke.isPlaying);
		Assert.Equal("stepBackSurprised", Player.AnimatorState(raccoon.GetComponent<Animator>()));

		Nozzle nozzle = Object.FindObjectsOfType<Nozzle>()[0];
		Vector2 holeOnScreen = World.OnScreen(hole);
		ChangeTextureColor gauge = ChangeTextureColor.instance;
		// pulled out again before the pour begins, the pour never starts
		World.Drag(World.OnScreen(nozzle), () => holeOnScreen, true);
		Player.Run(30);
		// Dragging from the hole to 150 pixels below it pulls the nozzle out; the 240 frames that
		// follow show that no pour began and the hole stayed unlocked.
		World.Drag(holeOnScreen, () => holeOnScreen + new Vector2(0, -150));
		Player.Run(240);
		Assert.False(hole.GetIsLocked());
		Assert.False((bool)gauge.Get("isGasingStart"));
		World.Drag(World.OnScreen(nozzle), () => holeOnScreen, true);
		Assert.True(nozzle.pump.GetIsPumpOn());
		Assert.True(hole.GetIsLocked());
		Assert.True(nozzle.GetIsNozzleLocked());

		// The gauge is checked by pixel: column 4 of row 0 is fully transparent before pouring,
		// and once full, row 2 has red equal to 245/255 to three decimal places.
		Texture2D tank = (Texture2D)gauge.renderer.material.mainTexture;
		Assert.Equal(0f, tank.GetPixel(4, 0).a);
		Assert.True(Player.RunUntil(() => gauge.isGasFull, 600));
		Assert.Equal(245f / 255f, tank.GetPixel(4, 2).r, 3);
		Assert.True(Player.WasTriggered(Object.FindObjectsOfType<PandaInStation>()[0].GetComponent<Animator>(), "SayBye"));

		// Within 120 frames of being full the nozzle unlocks, and only then does the panda go back
		// to the ship.
		Assert.True(Player.RunUntil(() => !nozzle.GetIsNozzleLocked(), 120));
		Player.Send(Object.FindObjectsOfType<PandaInStation>()[0], "BackToShipFinished");
		Assert.Equal("FlyOut", Player.PlayingAnimation(Spaceship.spaceship.animation));
		Player.Send(flyIn, "SpaceShipFlyOutFinished");
		Assert.True(Player.RunUntil(() => Application.loadedLevelName == "hub" && !Loader.IsLoading()));
		World.NoErrors();
	}
}
