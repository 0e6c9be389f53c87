/*
 * Base component for one particle variant, switched on and off by activating its own GameObject;
 * subclasses override the space, power and activation hooks, which do nothing here.
 */
using UnityEngine;

public class IParticleVersion : MonoBehaviour {

    [SerializeField] ParticleVersionType _particleVersionType;

    bool particleActivated = false;

    public ParticleVersionType particleVersionType { get { return _particleVersionType; } private set { } }

    public void EnableParticleVersion() {
        gameObject.SetActive(true);
    }

    public void DisableParticleVersion() {
        gameObject.SetActive(false);
    }   

    public virtual void SetParticleSpace(ParticleSystemSimulationSpace space) {

    }

    public virtual void SetPower(float power) {
        // ActivateParticle runs only on the first positive power; zero or negative power never
        // triggers it, and the flag is never reset.
        if(power > 0 && !particleActivated) {
            ActivateParticle();
            particleActivated = true;
        }
    }

    protected virtual void ActivateParticle() {

    }
}
