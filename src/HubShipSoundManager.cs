using UnityEngine;

/// <summary>
/// The sounds of the ship in the hub.
/// </summary>
public class HubShipSoundManager : MonoBehaviour {
	public static HubShipSoundManager instance { get; private set; }

	void Awake() {
		instance = this;
	}

	void OnDestroy() {
		if (instance == this) {
			instance = null;
		}
	}

	/// <summary>
	/// The ship hit something, such as an asteroid.
	/// </summary>
	public void CollidedWithObject(GameObject hitObject) {
		EvsaTecHelper.PlayOneShot("event:/SFX/hub/AsteroidImpacts/hubShip-AsteroidImpact", hitObject.transform.position);
	}

	/// <summary>
	/// Name of the engine event (under event:/SFX/hub/RocketEngines/) for the ship's rocket particle.
	/// </summary>
	public static string GetRocketEngineSoundName(SpaceshipParticleType particleType) {
		return "hubRocketEngine" + particleType.ToString();
	}
}
