using UnityEngine;

/// <summary>
/// The sounds of the black hole minigame.
/// </summary>
public class BlackholeSoundManager : MonoBehaviour {
	public static BlackholeSoundManager instance { get; private set; }

	void Awake() {
		instance = this;
	}

	void OnDestroy() {
		if (instance == this) {
			instance = null;
		}
	}

	/// <summary>The ship crashed into an object; the event's ImpactType tells which kind.</summary>
	public void PlayImpactSound(BlackHoleParticleType particleType) {
		EvsaTecHelper.PlayOneShot("event:/SFX/blackhole/blackholeImpact", "ImpactType", (int)particleType);
	}
}
