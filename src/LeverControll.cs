/*
 * Toggles a crate between active and inactive smoke on each tap of its input detector. A tap
 * disables the detector's collider, plays the lever pull animation and the switch sound. The
 * collider stays off until EnableCollider runs. activeMode starts false, so the first tap plays
 * the active fumes, stops the inactive ones and starts the smoke sound. The next tap reverses this
 * and lets the sound fade out.
 */
using UnityEngine;

public class LeverControll : MonoBehaviour
{
    private UnityInputDetectorBehaviour   input;
    private Animator                   leverAnimator;

    private bool                       activeMode; 

    [SerializeField]
    private GameObject                 activeCrateFumes;
    [SerializeField]
    private GameObject                 inactiveCrateFumes;
    private ParticleSystem[]           activeFumes;
    private ParticleSystem[]           inactiveFumes;

    /// <summary>
    /// Created once in Start and reused for every toggle; OnDestroy stops and releases it
    /// immediately.
    /// </summary>
    private EvsaTecEvent                smokeSound;
    // Use this for initialization
    void Start()
    {
        input = GetComponentInChildren<UnityInputDetectorBehaviour>();
        input.OnTouch += HandleOnTouch;

        leverAnimator = GetComponent<Animator>();
        activeFumes   = activeCrateFumes.GetComponentsInChildren<ParticleSystem>();
        inactiveFumes = inactiveCrateFumes.GetComponentsInChildren<ParticleSystem>();

        smokeSound = EvsaTecHelper.GetEvent("event:/SFX/feed/feedSmokeTriggered", true);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        input.OnTouch -= HandleOnTouch;
        smokeSound.StopAndReleaseEvent( FMOD.Studio.STOP_MODE.IMMEDIATE );
    }


    void HandleOnTouch(UnityInputDetectorTouch touch)
    {
        // Blocks further taps until EnableCollider, so one pull finishes before the next begins.
        input.collider.enabled = false;
        leverAnimator.SetTrigger("PullDown");
        EvsaTecHelper.PlayOneShot("event:/SFX/feed/feedSwitchLever");

        if (activeMode)
        {

            activeMode = false;

            for (int i = 0; i < activeFumes.Length; ++i)
            {
                activeFumes[i].Stop();
            }

            for (int i = 0; i < inactiveFumes.Length; ++i)
            {
                inactiveFumes[i].Play();
            }

            // ALLOWFADEOUT lets the FMOD event fade rather than cut off.
            smokeSound.Stop( FMOD.Studio.STOP_MODE.ALLOWFADEOUT );
        }
        else
        {
            for (int i = 0; i < activeFumes.Length; ++i)
            {
                activeFumes[i].Play();
            }

            for (int i = 0; i < inactiveFumes.Length; ++i)
            {
                inactiveFumes[i].Stop();
            }

            // activeMode is set after the fumes and sound start, so the next tap takes the branch
            // above.
            smokeSound.Start();

            activeMode = true;
        }

 
    }

    void EnableCollider()
    {
        input.collider.enabled = true;
    }
}
