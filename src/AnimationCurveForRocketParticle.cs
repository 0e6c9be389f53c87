/*
 * Drives the shared spaceship's particle power from an animation curve after StartAni is called.
 * Stopping the curve and switching the particles to local space each happen only for particular
 * particle types.
 */
using UnityEngine;

public class AnimationCurveForRocketParticle : MonoBehaviour
{
	[SerializeField]
	private AnimationCurve aniCurve;
	private bool isAniStart;
	/// <summary>
	/// Seconds since StartAni, fed to the curve. StartAni does not reset it, so a later start
	/// resumes the curve where it left off.
	/// </summary>
	private float startTime = 0.0f;

	void Start ()
	{
	
	}
	
	void Update ()
	{
		if (isAniStart == true) {
			startTime += Time.deltaTime;
			Spaceship.spaceship.SetParticlePower (aniCurve.Evaluate (startTime));
		}
	}
	
	public void StartAni ()
	{
		isAniStart = true;
	}
	
	public void StopAni ()
	{
		if (Spaceship.spaceship.GetSpaceshipParticle ().spaceshipParticleType == SpaceshipParticleType.Particle02) {
			isAniStart = false;
			Spaceship.spaceship.SetParticlePower (0.0f);
		}
	}
	
	public void ChangeParticleToLocal ()
	{
		if (Spaceship.spaceship.GetSpaceshipParticle ().spaceshipParticleType == SpaceshipParticleType.Particle03 ||
			Spaceship.spaceship.GetSpaceshipParticle ().spaceshipParticleType == SpaceshipParticleType.Particle04) {
			Spaceship.spaceship.GetSpaceshipParticle ().SetParticleSpace (ParticleSystemSimulationSpace.Local);
		}
	}
}
