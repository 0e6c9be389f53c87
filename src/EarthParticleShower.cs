using UnityEngine;

/// <summary>
/// Shows on Earth the rocket particle that the ship was just given.
/// </summary>
public class EarthParticleShower : MonoBehaviour {
	/// <summary>One particle system per SpaceshipParticleType, in the enum's order.</summary>
	[SerializeField]
	ParticleSystem[] particles;

	public void PlayParticle(SpaceshipParticleType particleType, bool withSound){
		for (int i = 0; i < particles.Length; i++) {
			if (i == (int)particleType) {
				particles[i].Play();
			}
			else {
				particles[i].Stop();
			}
		}
		if (withSound) {
			EvsaTecHelper.PlayOneShot("event:/SFX/earth/earthButtonPress");
		}
	}
}
