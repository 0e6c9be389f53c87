/*
 * Particle-system variant that scales each child system's start speed and size by power, relative
 * to baseline values that SaveValues captures into parallel serialized arrays.
 */
using UnityEngine;

public class ParticlePowerControllV1 : IParticleVersion {

    [SerializeField]ParticleSystem[] particles;

    [SerializeField]float[] startSize;
    [SerializeField]float[] startSpeed;
    [SerializeField] float threshold = 2.5f;


    public override void SetPower(float power) {
        base.SetPower(power);

        // particles, startSize and startSpeed are indexed together and must be the same length,
        // which SaveValues ensures.
        for(int i = 0; i < particles.Length; i++) {
            particles[i].startSpeed = startSpeed[i] * power;
            // Size is capped at threshold times its baseline: baseline 1 and threshold 2.5 with
            // power 4 gives 2.5, not 4; speed has no cap.
            particles[i].startSize = Mathf.Clamp(startSize[i] * power, 0 , startSize[i] * threshold);
        }
    }

    public override void SetParticleSpace(ParticleSystemSimulationSpace space) {
        foreach(ParticleSystem particle in particles) {
            particle.simulationSpace = space;
        }
    }

    protected override void ActivateParticle() {
        base.ActivateParticle();
        foreach(ParticleSystem particle in particles) {
            particle.Play();
        }
    }

    public void SaveValues() {
        particles = GetComponentsInChildren<ParticleSystem>();
        startSize = new float[particles.Length];
        startSpeed = new float[particles.Length];
        for(int i = 0; i < particles.Length; i++) {
            startSpeed[i] = particles[i].startSpeed;
            startSize[i] = particles[i].startSize;
        }
    }
}
