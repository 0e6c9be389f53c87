/*
 * One particle effect choice, holding IParticleVersion children and enabling one at a time. On
 * wake it picks the Hub version in the Hub scene and Standard elsewhere. Switching disables all
 * versions, enables the chosen one, reapplies the last power and sets the simulation space by
 * scene.
 */
using UnityEngine;

public class SpaceshipParticle : MonoBehaviour {
    [SerializeField] SpaceshipParticleType _spaceshipParticleType;

    IParticleVersion[] particleVersionTable;
    IParticleVersion currentParticleVersion;

    float currentParticlePower = 0;

    public SpaceshipParticleType spaceshipParticleType { get { return _spaceshipParticleType; } protected set { _spaceshipParticleType = value; } }

    private void Awake() {
        // true includes inactive children, needed because disabled versions are inactive
        // GameObjects.
        particleVersionTable = GetComponentsInChildren<IParticleVersion>(true);
        ParticleVersionType particleVersionType = ParticleVersionType.Standard;
        if(SpaceLoader.GetCurrentScene() == SceneType.Hub) {
            particleVersionType = ParticleVersionType.Hub;
        }
        SwitchParticleVersion(particleVersionType);
    }

    public void SwitchParticleVersion(ParticleVersionType particleVersionType) {
        IParticleVersion particleVersion = GetParticleVersion(particleVersionType);
        // An unknown version type leaves the current version running unchanged.
        if(particleVersion != null) {
            DisableParticleVersions();
            currentParticleVersion = particleVersion;
            currentParticleVersion.EnableParticleVersion();
            // Reapplying the stored power lets the new version start at the same strength; before
            // any SetPower it is 0.
            SetPower(currentParticlePower);
            // Earth uses local space so particles move with the ship; every other scene uses world
            // space.
            if(SpaceLoader.GetCurrentScene() == SceneType.Earth) {
                SetParticleSpace(ParticleSystemSimulationSpace.Local);
            }
            else {
                SetParticleSpace(ParticleSystemSimulationSpace.World);
            }
        }
    }

    public void SetParticleSpace(ParticleSystemSimulationSpace space) {
        // currentParticleVersion stays null until a switch succeeds, so this needs a selected
        // version.
        currentParticleVersion.SetParticleSpace(space);
    }

    public virtual void SetPower(float power) {
        if(currentParticleVersion != null) {
            currentParticleVersion.SetPower(power);
            // Power is stored only when a version exists, so a call made before any version is
            // chosen is lost.
            currentParticlePower = power;
        }
    }

    IParticleVersion GetParticleVersion(ParticleVersionType particleVersionType) {
        IParticleVersion particleVersion = null;
        foreach(IParticleVersion version in particleVersionTable) {
            // There is no break, so with duplicate types the last one found wins.
            if(version.particleVersionType == particleVersionType) {
                particleVersion = version;
            }
        }

        return particleVersion;
    }

    void DisableParticleVersions() {
        foreach(IParticleVersion version in particleVersionTable) {
            version.DisableParticleVersion();
        }
    }
}
