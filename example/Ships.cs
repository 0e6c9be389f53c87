/*
 * Builds the spaceship and the customizer resource that the scene builders use. Ship assembles the
 * ship from part children, each painted with a fresh material through Painted, and runs the
 * caller's hook first; ShipLevel then adds the editor loader with a particle type.
 * CustomizerResource fills its holders with one top, one head texture, one pattern and three
 * particle prefabs, adds a particle shower, and hands the whole object to Player.AddResource
 * before switching it on.
 */
using UnityEngine;

/// <summary>The spaceship and its customizer, as their prefabs hold them.</summary>
public static class Ships
{
	/// <summary>
	/// Shared 2×2 textures, named for their types; the customizer's head and pattern entries use
	/// them.
	/// </summary>
	public static readonly Texture2D Pattern00 = new Texture2D(2, 2) { name = "Pattern00" };
	public static readonly Texture2D Head00 = new Texture2D(2, 2) { name = "Head00" };

	static Renderer Painted(string name, Transform parent)
	{
		GameObject go = Scenes.Make(name, parent);
		MeshRenderer r = go.Add<MeshRenderer>();
		// Each renderer gets its own new material rather than a shared one.
		r.sharedMaterial = new Material();
		go.Wake();
		return r;
	}

	/// <summary>The ship: a body, a head, a place for the top and one for the rocket particles.</summary>
	public static Spaceship Ship(Transform parent = null, System.Action<GameObject> moreParts = null)
	{
		GameObject ship = Scenes.Make("Spaceship", parent);
		// The hook runs before the standard parts are added, so its children come first under the
		// ship.
		if (moreParts != null) moreParts(ship);
		Scenes.Make("TopPart", ship.transform).Add<SpaceshipTopPart>().gameObject.Wake();
		GameObject body = Scenes.Make("Body", ship.transform);
		body.Add<SpaceshipBodyPart>("renderers", new[] { Painted("BodyMesh", body.transform) }).gameObject.Wake();
		GameObject head = Scenes.Make("Head", ship.transform);
		head.Add<SpaceshipHeadPart>("renderers", new[] { Painted("HeadMesh", head.transform) }).gameObject.Wake();
		Scenes.Make("ParticlePart", ship.transform).Add<SpaceshipParticlePart>().gameObject.Wake();
		// The Spaceship component is added only after all the part children exist.
		Spaceship spaceship = ship.Add<Spaceship>();
		ship.Wake();
		return spaceship;
	}

	static SpaceshipParticle Particle(SpaceshipParticleType type)
	{
		GameObject particle = Scenes.Make(type.ToString());
		// Each particle has a Standard and a Hub version, and each version has one flame that does
		// not play on awake and is switched on here.
		foreach (ParticleVersionType version in new[] { ParticleVersionType.Standard, ParticleVersionType.Hub })
		{
			GameObject versionObject = Scenes.Make(version.ToString(), particle.transform);
			ParticleSystem flame = Scenes.Make("Flame", versionObject.transform).Add<ParticleSystem>("playOnAwake", false);
			flame.gameObject.SetActive(true);
			// Single-element arrays give the one flame a start size of 1 and a start speed of 5.
			versionObject.Add<ParticlePowerControllV1>("_particleVersionType", version, "particles", new[] { flame }, "startSize", new[] { 1f }, "startSpeed", new[] { 5f });
		}
		// The particle component is passed through Player.Asset and returned.
		return Player.Asset(particle.Add<SpaceshipParticle>("_spaceshipParticleType", type));
	}

	/// <summary>The "Spaceship/SpaceshipCustomizer" resource with its four holders and its particle shower.</summary>
	public static void CustomizerResource()
	{
		GameObject customizer = Scenes.Make("SpaceshipCustomizer");
		GameObject top = Scenes.Make("Top00");
		Painted("TopMesh", top.transform);
		SpaceshipTop topPrefab = Player.Asset(top.Add<SpaceshipTop>("_spaceshipTopType", SpaceshipTopType.Top00));
		Scenes.Make("Tops", customizer.transform).Add<TopCustomizationHolder>("tops", new[] { topPrefab });
		Scenes.Make("Heads", customizer.transform).Add<HeadCustomizationHolder>("headTextures", new[] { new HeadTexture { type = SpaceshipHeadType.Head00, texture = Head00 } });
		Scenes.Make("Patterns", customizer.transform).Add<PatternCustomizationHolder>("patterns", new[] { new Pattern { type = SpaceshipPatternType.Pattern00, texture = Pattern00 } });
		Scenes.Make("Particles", customizer.transform).Add<ParticleCustomizationHolder>("particles",
			new[] { Particle(SpaceshipParticleType.Particle02), Particle(SpaceshipParticleType.Particle03), Particle(SpaceshipParticleType.Particle04) });
		GameObject shower = Scenes.Make("ParticleShower", customizer.transform);
		ParticleSystem[] showers = new ParticleSystem[3];
		for (int i = 0; i < showers.Length; i++) showers[i] = Scenes.Make("Shower" + i, shower.transform).Add<ParticleSystem>("playOnAwake", false);
		// The default set names Top00, Pattern00, Particle02 and Head00, and each of them is among
		// the holders' entries above.
		customizer.Add<SpaceshipCustomizer>("particleShower", shower.Add<EarthParticleShower>("particles", showers), "defaultCustomization", new CustomizationSet(SpaceshipTopType.Top00, SpaceshipPatternType.Pattern00, SpaceshipParticleType.Particle02, SpaceshipHeadType.Head00));
		// Handed over under this path before its hierarchy is switched on.
		Player.AddResource("Spaceship/SpaceshipCustomizer", customizer);
		foreach (Transform t in customizer.GetComponentsInChildren<Transform>(true)) t.gameObject.SetActive(true);
	}

	/// <summary>A level with a ship customized by the editor loader, as in a scene started directly.</summary>
	public static void ShipLevel(SpaceshipParticleType particle, System.Action<GameObject> moreParts = null, Transform parent = null)
	{
		// The ship is built first, then the loader with the given particle type.
		Ship(parent, moreParts);
		Scenes.Make("EditorLoader").Add<SpaceshipCustomizationEditorLoader>("spaceshipParticleType", particle).gameObject.Wake();
	}
}
