using UnityEngine;

/// <summary>
/// The sounds of the pig TV minigame, played by name from its bank folder.
/// </summary>
public class PigTVSoundsManager : MonoBehaviour {
	const string soundFolder = "event:/SFX/pigTv/";

	public static PigTVSoundsManager instance { get; private set; }

	void Awake() {
		instance = this;
	}

	void OnDestroy() {
		if (instance == this) {
			instance = null;
		}
	}

	/// <summary>The sound of one of the pig's animations, by the animation's name.</summary>
	public void PlayAnimationSound(string animationName) {
		EvsaTecHelper.PlayOneShot(soundFolder + animationName);
	}

	public void PlayEnviornmentSound(string soundName) {
		EvsaTecHelper.PlayOneShot(soundFolder + soundName);
	}

	public void PlayEngineSound() {
		EvsaTecHelper.PlayOneShot(soundFolder + "tvRocketEngine");
	}

	public void PlayWinSound() {
		EvsaTecHelper.PlayOneShot(soundFolder + "tvWin");
	}

	public void PlayLockedInOnGoodChannel() {
		EvsaTecHelper.PlayOneShot(soundFolder + "tvLockedInOnGoodChannel");
	}
}
