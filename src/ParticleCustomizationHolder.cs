/*
 * Looks up a serialized particle prefab by its type with a linear scan, returning the first match
 * or null when none matches.
 */
using UnityEngine;

public class ParticleCustomizationHolder : MonoBehaviour {

    [SerializeField] SpaceshipParticle[] particles;

    public SpaceshipParticle GetSpaceshipParticle(SpaceshipParticleType type) {
        SpaceshipParticle spaceshipParticle = null;
        foreach(SpaceshipParticle particle in particles) {
            if(particle.spaceshipParticleType == type) {
                spaceshipParticle = particle;
                break;
            }
        }

        return spaceshipParticle;
    }
}
