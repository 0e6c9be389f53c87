/*
 * Handles the panda body's tap greeting and reports the end of its walk-out. A tap disables the
 * collider, fires ClickHi and plays the wave voice, and ClickHiFinished turns the collider back
 * on. PandaWalksOutFinished raises the event that PandaControllInFeedAlien relays to the scene.
 */
using UnityEngine;

public class PandaAnimationControll : MonoBehaviour
{

    public delegate void PandaAnimationEvent();
    public event PandaAnimationEvent    PandaWalksOutFinishedEvent;

    private UnityInputDetectorBehaviour        input;
    private Animator             pandaAnimator;

    // Use this for initialization
    void Start()
    {
        input = GetComponent<UnityInputDetectorBehaviour>();
        input.OnTouch += HandleOnTouch;

        pandaAnimator = GetComponent<Animator>();
    }

    void HandleOnTouch(UnityInputDetectorTouch touch)
    {
        // Off until ClickHiFinished so the greeting is not restarted mid-animation.
        collider.enabled = false;
        pandaAnimator.SetTrigger("ClickHi");
        EvsaTecHelper.PlayOneShot("event:/VO/feedAliensVO/3D_animal_panda_pandaWave_Aliens");
    }

    void ClickHiFinished()
    {
        collider.enabled = true;
    }
    // Update is called once per frame
    void Update()
    {

    }
    void OnDestroy()
    {
        input.OnTouch -= HandleOnTouch;
    }

    void PlayFootStepSound()
    {
        EvsaTecHelper.PlayOneShot( "event:/SFX/feed/feedFootstepsIndividualNoLoop" );
    }

    void PandaWalksOutFinished()
    {
        if( PandaWalksOutFinishedEvent != null )
        {
            PandaWalksOutFinishedEvent();
        }
    }
}
