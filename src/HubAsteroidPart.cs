/*
 * Breaks asteroids apart when the ship hits them and handles their other collisions.
 * OnCollisionEnter2D branches on the other collider's tag. A player hit that is currently allowed
 * hides the whole asteroid and activates the smaller parts. It tells the parent manager and the
 * ship sound manager, then scatters each part away from the contact point. Each scattered part
 * detaches, gets force and torque, and may be hit again after a short delay, so pieces can break
 * in turn. A planet hit shrinks the part away and destroys it, and an asteroid-field hit plays a
 * bump sound with a cooldown.
 */
using UnityEngine;

public class HubAsteroidPart : MonoBehaviour
{
    [SerializeField][Tooltip("Whole asteroid which will disappear after crash")]
    private GameObject wholeAsteroid;

    [SerializeField][Tooltip("Asteroids which appear after collision")]
    private HubAsteroidPart[] smallerParts;

    [Tooltip("If pieces of asteroid are too fast after collision decrease this value")]
    [SerializeField] private float collisionPowerMultiplier;

    [SerializeField]
    private ParticleSystem particleEffect;

    /// <summary>
    /// Fetched lazily by AddForce on first use.
    /// </summary>
    private Rigidbody2D rigidbody2D;

    /// <summary>
    /// Ship contacts are ignored while this is false; EnableCollision sets it.
    /// </summary>
    [SerializeField]
    private bool canCollideWithSpaceShip = false;
    private float enableCollisionDelay = 0.2f;

    private EvsaTecEvent asteroidBumpSound;
    [SerializeField]
    private float timeBetweenSounds = 2.0f;
    /// <summary>
    /// Cleared when a bump sound starts and set again by a delayed EnableSound.
    /// </summary>
    private bool canPlaySound = true;

    void Start ()
    {
        asteroidBumpSound = EvsaTecHelper.GetEvent("event:/SFX/hub/AsteroidImpacts/hubAsteroid-AsteroidImpact");
    }
	
    public void Scatter(Vector2 force)
    {
        // Unparenting lets the part move on its own, and it also makes the parent check in
        // CrashedWithShip fail later, so scattered pieces never report to the manager.
        transform.parent = null;
        collider2D.enabled = true;
        AddForce(force);
        // Until this runs, ship contacts on the part are ignored, unless the flag was set true in
        // the inspector.
        Invoke("EnableCollision", enableCollisionDelay); // enabling collision again after a short delay
    }

    void AddForce(Vector2 force)
    {

        if(rigidbody2D == null)
            rigidbody2D = GetComponent<Rigidbody2D>();

        rigidbody2D.isKinematic = false;
        rigidbody2D.AddForce(force);
        // Torque grows with the square of the force: force (30, 40) has sqrMagnitude 2500,
        // 2500/200 = 12.5, so the torque is a random value from 0 to 12.5.
        rigidbody2D.AddTorque(force.sqrMagnitude/200*Random.Range(0.0f,1.0f));
    }
	
    public void EnableCollision()
    {
        canCollideWithSpaceShip = true;
    }


    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.collider.tag == "Player")
        {
            // Scatter strength is the relative impact speed times collisionPowerMultiplier, pushed
            // out from the first contact point.
            CrashedWithShip(col.contacts[0].point, col.relativeVelocity.magnitude*collisionPowerMultiplier);
        }
        else if(col.collider.tag == "Planet")
        {
            OnCollisionWithPlanet();
        }
        else if(col.collider.tag == "AsteroidField")
        {
            OnCollisionWithAsteroid();
        }
    }

    void CrashedWithShip(Vector2 point, float power)
    {
        if(canCollideWithSpaceShip)
        {
            // disable whole asteroid
            if(wholeAsteroid != null)
                wholeAsteroid.SetActive(false);

            if(smallerParts != null)
            {
                foreach(HubAsteroidPart part in smallerParts)
                {
                    part.gameObject.SetActive(true);
                }
            }

            // Only parts still attached to the hierarchy report the crash.
            if(transform.parent != null && GetComponentInParent <HubAsteroidManager>() != null)
                GetComponentInParent<HubAsteroidManager>().Crashed();

            HubShipSoundManager.instance.CollidedWithObject(gameObject);

            // scatter parts of asteroid
            if(smallerParts != null)
            {
                if(smallerParts.Length > 0)
                {                
                    // With its pieces released, this part stops colliding. Setting smallerParts to
                    // null below keeps the same pieces from being scattered twice. An empty array
                    // changes neither the collider nor the array.
                    collider2D.enabled = false;

                    foreach(HubAsteroidPart part in smallerParts)
                    {
                        // Each piece is pushed straight away from the hit: piece at (2, 1),
                        // contact (1, 1), power 5 gives direction (1, 0) and force (5, 0).
                        Vector2 dir = (Vector2)part.transform.position - point;
                        dir = dir.normalized*power;
                        part.Scatter(dir);
                    }
                    smallerParts = null;
                }
            }
            else
            {
                collider2D.enabled = true;
            }
        }
    }

    void OnCollisionWithPlanet()
    {
        Vanish();
        collider2D.enabled = false;
    }

    void OnCollisionWithAsteroid()
    {
        PlayAsteroidsBumpSound();
    }

    void PlayAsteroidsBumpSound()
    {
        if(canPlaySound)
        {
            asteroidBumpSound.Start();
            canPlaySound = false;
        }

        // EnableSound is scheduled on every bump, including bumps that played nothing, so sounds
        // can resume timeBetweenSounds after the first pending bump.
        Invoke("EnableSound", timeBetweenSounds);
    }

    void EnableSound()
    {
        canPlaySound = true;
    }

    void Vanish()
    {
        float vanishInTime = 0.2f;
        // The shrink tween and the destroy share the same 0.2 second span, so the object is
        // removed just as it reaches zero scale.
        LeanTween.scale(gameObject, Vector2.zero, vanishInTime);
        Invoke("DestroyObject",vanishInTime);

    }

    void DestroyObject()
    {
        // The bump sound is stopped and released, with a fade-out, before the object goes.
        asteroidBumpSound.StopAndReleaseEvent(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        Destroy(gameObject);
    }

    void PlayParticleEffect()
    {
        // Detaching the effect keeps it playing whatever happens to this object; it is removed
        // after 10 seconds.
        particleEffect.transform.parent = null;
        particleEffect.Play();
        Destroy(particleEffect.gameObject, 10.0f);
    }

}
