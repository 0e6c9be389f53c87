/*
 * Owns the live particle instance attached to the ship: ChangeParticle replaces it with a clone of
 * the given prefab, and power and version calls are forwarded only when an instance exists.
 */
using UnityEngine;

public class SpaceshipParticlePart : MonoBehaviour {

    public SpaceshipParticle currentParticles { get; private set; }

    public void SetParticlePower(float power) {
        if(currentParticles != null) {
            currentParticles.SetPower(power);
        }
    }

    public void SwitchParticleVersion(ParticleVersionType particleVersionType) {
        if(currentParticles != null) {
            currentParticles.SwitchParticleVersion(particleVersionType);
        }
    }

    public void ChangeParticle(SpaceshipParticle spaceshipParticle) {
        if(currentParticles != null) {
            // Destroy takes effect at frame end, so the old instance briefly exists alongside the
            // new one.
            Destroy(currentParticles.gameObject);
        }

        currentParticles = ((GameObject)Instantiate(spaceshipParticle.gameObject)).GetComponent<SpaceshipParticle>();
        // Scale is saved before parenting and restored after, so the clone keeps the prefab's
        // local scale.
        Vector3 localScale = currentParticles.transform.localScale;
        currentParticles.gameObject.SetActive(true);
        currentParticles.transform.position = transform.position;
        currentParticles.transform.rotation = transform.rotation;
        currentParticles.transform.parent = transform;
        currentParticles.transform.localScale = localScale;
    }
}
