/*
 * Drives the spaceship customization flow in a scene world built by the test helpers. The first
 * test starts a garage level with a Particle04 ship and checks its default looks. It then changes
 * the particle through the scene's SpaceshipCustomizer and loads the hub, whose new ship must keep
 * that choice. Last, it saves the customization and loads it back until PlayerPrefs are wiped. The
 * second test builds a customization panel on its own and checks, frame by frame, that hiding it
 * turns its pool icons off one after another and that showing it brings them back. Both tests
 * start from World.Reset and end with World.NoErrors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CustomizationTest
{
	/// <summary>
	/// Looks through all IParticleVersion children of the ship's particle, inactive ones included
	/// because true is passed, and reports whether the first one of the asked type is active; when
	/// none matches it returns false, so a missing version reads the same as a switched-off one.
	/// </summary>
	static bool VersionOn(ParticleVersionType version)
	{
		foreach (IParticleVersion v in Spaceship.spaceship.GetSpaceshipParticle().GetComponentsInChildren<IParticleVersion>(true))
		{
			if (v.particleVersionType == version) return v.gameObject.activeSelf;
		}
		return false;
	}

	[Fact]
	public void ShipLooksAreSetCarriedAcrossALoadAndSaved()
	{
		World.Reset();
		Ships.CustomizerResource();
		Scenes.LoadingScreen();
		// Levels are registered by name before either is started; the hub builder makes its own UI
		// scene, a HubShip object whose HubShipManager starts disabled, and a fresh ship, so
		// loading the hub later replaces the garage ship.
		Player.AddLevel("garage", () => Ships.ShipLevel(SpaceshipParticleType.Particle04));
		Player.AddLevel("hub", () => { Scenes.SceneWithUI(SceneType.Hub); Scenes.Make("HubShip").Add<HubShipManager>("enabled", false).gameObject.Wake(); Ships.Ship(); });
		Player.StartLevel("garage");
		// One frame is stepped so the garage level's start-up has run before anything is asserted.
		Player.Step();

		World.NoErrors();
		Spaceship ship = Spaceship.spaceship;
		Assert.Equal(SpaceshipParticleType.Particle04, ship.GetSpaceshipCustomization().spaceshipParticleType);
		Assert.Same(Ships.Pattern00, ship.GetComponentInChildren<SpaceshipBodyPart>().GetComponentInChildren<Renderer>().sharedMaterial.mainTexture);
		Assert.Same(Ships.Head00, ship.GetSpaceshipTop().GetComponentInChildren<Renderer>().material.mainTexture);
		Assert.True(VersionOn(ParticleVersionType.Standard));

		SpaceshipCustomizer customizer = Object.FindObjectsOfType<SpaceshipCustomizer>()[0];
		// The upper-case name "PARTICLE03" still selects Particle03, so the name given to
		// CustomizeSpaceship need not match the enum's case.
		customizer.CustomizeSpaceship("PARTICLE03", ship);
		Assert.Equal(SpaceshipParticleType.Particle03, ship.GetSpaceshipParticle().spaceshipParticleType);
		// A name that is not a particle must leave the particle chosen above untouched.
		customizer.CustomizeSpaceship("Top99", ship);
		Assert.Equal(SpaceshipParticleType.Particle03, ship.GetSpaceshipParticle().spaceshipParticleType);

		SpaceLoader.LoadScene(SceneType.Hub);
		Assert.True(Player.RunUntil(() => !Loader.IsLoading()));
		// The hub built a new ship, so NotSame proves the particle and pattern checked next were
		// carried over to it rather than read off the old object.
		Assert.NotSame(ship, Spaceship.spaceship);
		Assert.Equal(SpaceshipParticleType.Particle03, Spaceship.spaceship.GetSpaceshipParticle().spaceshipParticleType);
		Assert.Same(Ships.Pattern00, Spaceship.spaceship.GetSpaceshipPattern().texture);
		// In the hub the Hub version of the particle is the active one, where the garage showed
		// Standard.
		Assert.True(VersionOn(ParticleVersionType.Hub));

		CustomizationSaverLoader.SaveCurrentCustomization(Spaceship.spaceship.GetSpaceshipCustomization());
		CustomizationSet loaded;
		Assert.True(CustomizationSaverLoader.LoadSavedCustomizations(out loaded));
		Assert.Equal(SpaceshipParticleType.Particle03, loaded.spaceshipParticleType);
		// After all PlayerPrefs are deleted the load reports false, which ties the saved set to
		// PlayerPrefs.
		PlayerPrefs.DeleteAll();
		Assert.False(CustomizationSaverLoader.LoadSavedCustomizations(out loaded));
		World.NoErrors();
	}

	[Fact]
	public void ThePanelHidesAndShowsItsPoolsOneAfterAnother()
	{
		World.Reset();
		CustomizationPanel panel = Scenes.CustomizationPanel(null);
		Renderer[] icons = panel.GetComponentsInChildren<UICustomizationPool>().Select(p => p.GetComponentInChildren<Renderer>()).ToArray();
		panel.Hide();
		Assert.False(panel.renderer.enabled);
		Assert.All(icons, icon => Assert.True(icon.enabled));
		// Seven frames after Hide only the first icon is off; thirteen frames in, the first two
		// are off, so the icons go out one after another rather than together.
		Player.Run(7);
		Assert.Equal(new[] { false, true, true, true }, icons.Select(icon => icon.enabled));
		Player.Run(6);
		Assert.Equal(new[] { false, false, true, true }, icons.Select(icon => icon.enabled));
		Player.Run(20);
		// Show turns the panel's renderer on at once while the first icon is still off; the icons
		// only come back over the next 30 frames.
		panel.Show();
		Assert.True(panel.renderer.enabled && !icons[0].enabled);
		Player.Run(30);
		Assert.All(icons, icon => Assert.True(icon.enabled));
		World.NoErrors();
	}
}
