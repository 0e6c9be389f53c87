/*
 * Laser variant that skips the base one-time activation and fades the lengths of its child trails
 * instead: power below 0.05 marks it inactive, and Update then eases every trail's time toward
 * zero, or back toward 2.5 seconds while active.
 */
using UnityEngine;

public class ParticlePowerControlLaser : IParticleVersion {

    private const float dissapearingSpeed =3f;
    private TrailRenderer[] trails;
    private float currentTime;
    private float originalTime = 2.5f;
    private bool activated = true;

    void Awake() {
        trails = GetComponentsInChildren<TrailRenderer>();      
    }

    public override void SetPower(float power) {
        if(power < 0.05f) {
            DeactivateTrail();
        }
        else {
            ActivateTrails();
        }
    }

    private void ActivateTrails() {
        if(!activated) {
            activated = true;
        }
    }  

    private void DeactivateTrail() {
        if(activated) {
            activated = false;
        }
    }

    void Update() {
        if(!activated){
            // Only the first trail is tested, so all trails are assumed to share one time value;
            // fading stops once it drops to 0.005.
            if(trails[0].time > 0.005f) {
                foreach (TrailRenderer trail in trails) {
                    // Lerp with t = deltaTime * 3 closes a fixed share of the gap each frame, e.g.
                    // 0.05 at 60 fps, so the length decays smoothly.
                    trail.time = Mathf.Lerp(trail.time, 0, Time.deltaTime * dissapearingSpeed );
                }   
            }
        }
        else if(activated) {
            if(trails[0].time < originalTime) {
                foreach (TrailRenderer trail in trails) {
                     trail.time = Mathf.Lerp(trail.time, originalTime, Time.deltaTime * dissapearingSpeed );
                }   
            }
        }
    }
}
