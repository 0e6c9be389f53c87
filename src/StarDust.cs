/*
 * Drives two sound events from the StarDustParticle children found at Start. A particle
 * disappearing starts the flythrough event and samples the ship's relative speed, which Update
 * feeds to the event while it plays. The event stops 1.5 seconds after the latest disappearance.
 * The respawn event runs from Start on, and each frame its value is set to the share of particles
 * currently appearing, or zero when the ship is not close. OnDestroy releases both events and
 * unsubscribes from the particles.
 */
using UnityEngine;

[SelectionBase]
public class StarDust : HubObject {
    private float lastSpaceshipSpeed;
    private StarDustParticle[] starDustParticles;

    private EvsaTecEvent hubStarDustFlythrough;
    private EvsaTecEvent hubStarDustRespawn;

    private int numberOfParticles;
    private int numberOfRespawningParicles;

    private float respawnSoundVolume;
    /// <summary>
    /// Squared so IsShipCloseEnough can compare against sqrMagnitude without a square root; the
    /// ship must be within 60 world units.
    /// </summary>
    private float squareDistanceToPlayRespawnSound = 60 * 60;

    protected void Start() {
        starDustParticles = GetComponentsInChildren<StarDustParticle>();
        numberOfParticles = starDustParticles.Length;

        SetUpSoundEvents();
        ListenToStarDustParticle();
    }

    private void SetUpSoundEvents() {
        hubStarDustFlythrough = EvsaTecHelper.GetEvent("event:/SFX/hub/Stardust/hubStarDustFlythrough", false);

        hubStarDustRespawn = EvsaTecHelper.GetEvent("event:/SFX/hub/Stardust/hubStarDustRespawn", false);
        // The respawn event keeps running from here on; UpdateRespawnSound only changes its value,
        // which starts at zero.
        hubStarDustRespawn.Start();
        hubStarDustRespawn.SetValue(0.0f);
    }

    private void ListenToStarDustParticle() {
        foreach (StarDustParticle star in starDustParticles)
            star.OnStarDisappear += OnStarDissappear;
    }

    private void StopListeningToStarDustParticle() {
        foreach (StarDustParticle star in starDustParticles)
            star.OnStarDisappear -= OnStarDissappear;
    }

    private void OnStarDissappear() {
        if (!hubStarDustFlythrough.IsPlaying()) {
            hubStarDustFlythrough.Start();
        }

        lastSpaceshipSpeed = HubShipManager.GetInstance().GetRelativeSpeed();

        // Cancelling before re-invoking means a run of disappearances keeps the sound going until
        // 1.5 seconds after the last one.
        CancelInvoke("StopPlayingSound");
        Invoke("StopPlayingSound", 1.5f);
    }

    private void StopPlayingSound() {
        hubStarDustFlythrough.Stop();
    }
    
    protected void Update() {
        UpdateFlyThroughSound();
        UpdateRespawnSound();
    }

    private void UpdateRespawnSound() {
        if (hubStarDustRespawn != null) {
            UpdateNumberOfAppearingParticles();

            if (numberOfRespawningParicles > 0 && IsShipCloseEnough()) {
                // Percentage of particles currently appearing, e.g. 3 of 12 gives 25; a positive
                // count also guarantees numberOfParticles is not zero.
                respawnSoundVolume = 100.0f * numberOfRespawningParicles / numberOfParticles;
            } else {
                respawnSoundVolume = 0.0f;
            }

            hubStarDustRespawn.SetValue(respawnSoundVolume);

        }
    }

    private bool IsShipCloseEnough() {
        if ((HubShipManager.GetInstance().GetShipTransform.position - transform.position).sqrMagnitude < squareDistanceToPlayRespawnSound) {
            return true;
        }
        return false;

    }

    private void UpdateNumberOfAppearingParticles() {
        numberOfRespawningParicles = 0;

        foreach (StarDustParticle star in starDustParticles) {
            if (star.IsAppearing()) {
                numberOfRespawningParicles++;
            }
        }
    }

    private void UpdateFlyThroughSound() {
        if (hubStarDustFlythrough.IsPlaying()) {
            hubStarDustFlythrough.SetValue(lastSpaceshipSpeed);
        }
    }

    protected void OnDestroy() {
        ReleaseSounds();
        StopListeningToStarDustParticle();
    }

    private void ReleaseSounds() {
        hubStarDustFlythrough.StopAndReleaseEvent();
        hubStarDustRespawn.StopAndReleaseEvent();
    }
}
