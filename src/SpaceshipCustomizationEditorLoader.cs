using UnityEngine;

/// used to load and custimize spaceship just like the game manager would .
/// this is to avoid duplicating scene but use the same scene to do that
public class SpaceshipCustomizationEditorLoader : MonoBehaviour {

	[SerializeField] SpaceshipPatternType spaceshipPatternType;
	[SerializeField] SpaceshipTopType spacehipTopType;
	[SerializeField] SpaceshipParticleType spaceshipParticleType;
	[SerializeField] SpaceshipHeadType spaceshipHeadType;

	/// <summary>
	/// Static, so it is shared between instances; OnDestroy clears it.
	/// </summary>
	static SpaceshipCustomizer spaceshipCustomizer;
	// Use this for initialization
	void Start () {
		// Only works in the gameSpace scene; elsewhere the component removes itself.
		if (SpaceLoader.GetCurrentScene () == SceneType.None) {
						LoadSpaceshipCustomizer ();
						CustomizeSpaceship ();
				} else
						Destroy (this);
	}
	
	void LoadSpaceshipCustomizer ()
	{
		SpaceshipCustomizer _spaceshipCustomizer = (SpaceshipCustomizer)Resources.Load ("Spaceship/SpaceshipCustomizer", typeof(SpaceshipCustomizer));
		// Instantiates the loaded prefab and initializes it before any customizing.
		spaceshipCustomizer = (SpaceshipCustomizer)Instantiate (_spaceshipCustomizer);
		spaceshipCustomizer.Initialize ();
	}

	void CustomizeSpaceship()
	{

		// Skipped when no spaceship exists yet.
		if (Spaceship.spaceship != null) {
			CustomizationSet customizationSet = new CustomizationSet (spacehipTopType, spaceshipPatternType, spaceshipParticleType, spaceshipHeadType);
			spaceshipCustomizer.CustomizeSpaceship (customizationSet, Spaceship.spaceship , false);
		}
	}
	void OnDestroy()
	{
		spaceshipCustomizer = null;
	}
}
