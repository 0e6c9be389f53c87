/*
 * Drives the rocket that flies to the satellite. The scale field sets the ship's particle power
 * and the engine sound parameter each frame. Go disables the collider, sets the engine to full and
 * triggers the flight animation. OnHit hits the satellite, tweens scale down, plays the impact
 * particles, releases the panda and chains the satellite clips. LockedOnAGoodChannel recalls the
 * panda and, two seconds later, loads the hub and releases the engine sound.
 */
using UnityEngine;

public class PigTVRocket : MonoBehaviour {

	[SerializeField]
	private Animator animator;

	[SerializeField]
	private float particleScale = 0.3f;

	[SerializeField]
	private Spaceship spaceship;

	[SerializeField]
	private DragSatellite satellite;

	[SerializeField]
	private Transform particlesTransform;

	[SerializeField]
	private Animation satelliteAnimation;

	[SerializeField]
	private PandaPigTV panda;
	
	private float scale = 0.0f;

	private EvsaTecEvent rocketEngineSound;
	
	private void Start()
	{
		// Sound setup waits one second; until then rocketEngineSound is null, which Update checks
		// for.
		Invoke( "SetUpRocketSound", 1.0f );
	}
	
	private void SetUpRocketSound()
	{
		SpaceshipParticleType type = this.spaceship.GetSpaceshipParticle().spaceshipParticleType;
        // The event path is the hub rocket-engine folder plus the name chosen for the ship's
        // particle type.
        string eventName = "event:/SFX/hub/RocketEngines/" + HubShipSoundManager.GetRocketEngineSoundName( type );

        this.rocketEngineSound = EvsaTecHelper.GetEvent(eventName);
        this.rocketEngineSound.Start();
	}
	
	private void RemoveRocketSoundEvent()
	{
		this.rocketEngineSound.StopAndReleaseEvent();
	}
	
	private void StopDraggingSatellite()
	{
		satellite.StopDragging();
	}
	
	private void Update()
	{
		spaceship.SetParticlePower( this.scale );
        if( this.rocketEngineSound != null )
        {
            // At full engine (scale 1) this sends 30.
            this.rocketEngineSound.SetValue( this.scale * 30 );
        }
    }
    
    public void Go()
    {
        collider.enabled = false;
    	EnableEngine();
        this.animator.SetTrigger( "go" );
    }
    
    private void OnHit()
    {
        Satellite.GetInstance().Hit();
    	DisableEngine();
    	ShowHitParticles();
    	this.panda.GetOutOfTheShip();
    	PigTVSoundsManager.instance.PlayEnviornmentSound("tvSatelliteRocketImpact");

    	satelliteAnimation.CrossFade( "SatelliteHit" );
    	var duration = satelliteAnimation[ "SatelliteHit" ].clip.length;
    	Invoke( "PlaySatelliteFloatingAnimation" , duration );
    }
    
    private void PlaySatelliteFloatingAnimation()
    {
    	satelliteAnimation.CrossFade( "SatelliteFloating" );
    }
    
    private void ShowHitParticles()
    {
        ParticleSystem[] particlesSystems = particlesTransform.GetComponentsInChildren<ParticleSystem>();

        foreach( ParticleSystem particleSystem in particlesSystems )
        {
            particleSystem.Play();
        }
    }
    
    private void EnableEngine()
    {
    	this.scale = 1.0f;
    }

    private void DisableEngine()
    {
		// Tweens scale from particleScale to 0 over one second through UpdateScale. With
		// particleScale 0.3, the particles start from 0.3 rather than from the 1.0 set by
		// EnableEngine.
		LeanTween.value (gameObject, UpdateScale, this.particleScale, 0.0f, 1.0f);
    }
    
    private void UpdateScale( float val)
    {
    	this.scale = val;
    	this.rocketEngineSound.SetValue( val * 1000 );
    }

    public void LockedOnAGoodChannel()
    {
    	panda.OnLockedOnTheGoodChannel();
    	Invoke( "End", 2 );
    }
    
    public void Leave()
    {
        this.animator.SetTrigger( "leave" );
        // With particleScale 0.3 this gives 0.06.
        this.scale = this.particleScale/5.0f;
    }

    private void OnDeparture()
    {
    	this.scale = this.particleScale;
		this.rocketEngineSound.SetValue( this.scale * 1000 );
    	PigTVSoundsManager.instance.PlayEngineSound();
    }

    private void End()
    {
        SpaceLoader.LoadScene(SceneType.Hub);
    	this.RemoveRocketSoundEvent();
    }
}
