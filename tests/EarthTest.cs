/*
 * Plays through the Earth scene. Customizing the ship to Particle03 starts the matching particle
 * system in the EarthParticleShower. The ship's flame simulates in world space in the hub and in
 * local space on Earth. Each Earth prop fires its animator trigger when sent its animation event,
 * and tapping the back image plays the home button sound and returns to the intro level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EarthTest
{
	static ParticleSystem ShipFlame()
	{
		// Single fails unless the ship's particle has exactly one ParticleSystem child, so the
		// simulation space checks never read the wrong one.
		return Spaceship.spaceship.GetSpaceshipParticle().GetComponentsInChildren<ParticleSystem>().Single();
	}

	[Fact]
	public void TheEarthPropsPlayTheShipsParticlesRunLocallyAndBackGoesHome()
	{
		World.Start();
		Object.FindObjectsOfType<SpaceshipCustomizer>()[0].CustomizeSpaceship("PARTICLE03", Spaceship.spaceship);
		Assert.True(Object.FindObjectsOfType<EarthParticleShower>()[0].GetComponentsInChildren<ParticleSystem>()[1].isPlaying);
		World.Load(SceneType.Hub);
		Assert.Equal(ParticleSystemSimulationSpace.World, ShipFlame().simulationSpace);
		World.Load(SceneType.Earth);
		Assert.Equal(SpaceshipParticleType.Particle03, Spaceship.spaceship.GetSpaceshipParticle().spaceshipParticleType);
		Assert.Equal(ParticleSystemSimulationSpace.Local, ShipFlame().simulationSpace);

		// The list only fixes how many props of each kind exist: one button, two sliding props and
		// four plants or trees; the event each prop actually gets is chosen by its type below.
		string[] events = { "PlayPush", "PlaySlideIn", "PlaySlideIn", "PlaySway", "PlaySway", "PlaySway", "PlaySway" };
		MonoBehaviour[] props = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.name.StartsWith("Earth")).ToArray();
		Assert.Equal(events.Length, props.Length);
		foreach (MonoBehaviour prop in props)
		{
			string animationEvent = prop is EarthButton ? "PlayPush" : prop is EarthPlant || prop is EarthTrees ? "PlaySway" : "PlaySlideIn";
			Player.Send(prop, animationEvent);
			// The trigger checked is the event name without its "Play" prefix, so "PlayPush" must
			// set the "Push" trigger and "PlaySway" the "Sway" trigger.
			Assert.True(Player.WasTriggered(prop.GetComponent<Animator>(), animationEvent.Substring(4)), prop.name);
		}
		Assert.Equal("event:/SFX/earth/earthButtonPress", FMOD_StudioSystem.instance.created.Last().path);

		// The back image lives under the UI camera, so its screen point comes from uiCamera and
		// not from the main camera.
		World.Tap(InGameUI.inGameUI.uiCamera.WorldToScreenPoint(InGameUI.inGameUI.GetComponentInChildren<UIStillImage>().transform.position));
		Assert.Contains(FMOD_StudioSystem.instance.created, e => e.path == "event:/UI/uiHomeButton");
		Assert.True(Player.RunUntil(() => Application.loadedLevelName == "intro" && !Loader.IsLoading()));
		World.NoErrors();
	}
}
