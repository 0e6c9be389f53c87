/*
 * Drives an animated screen whose channels are Animator states listed in animationNames, along
 * with four looping channel audio events whose values follow the channel on screen. randomIndex
 * holds the channel being moved to and currentChannel the one last shown. ChangeAnimation is the
 * only place that copies one into the other, crossfades and updates the audio. Touches advance
 * randomIndex cyclically and show it either at once or through a delayed Invoke, depending on the
 * inspector flags. Delayed calls read randomIndex when they fire, so a later touch changes what
 * they show.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UnityInputDetectorBehaviour))]
public class ChannelSwitch : MonoBehaviour
{
    [SerializeField]
    private Animator objectAnimator;
    [SerializeField]
    private List<string> animationNames;
    [SerializeField]
    private string animationBetweenNames;
    [SerializeField]
    private int startFromChannel = 5;
    [SerializeField]
    private bool enableTouchInteraction;
    [SerializeField]
    private bool enableAnimationBetween;
    [SerializeField]
    private float randomChannelOverTime = 5;
    [SerializeField]
    private bool enableRandomChannelOverTime;
    [SerializeField]
    private bool isTurnONFFanimation;
    [SerializeField]
    private bool isTV;

    private EvsaTecEvent channelHorrorVolumeEvent;
    private EvsaTecEvent channelActionVolumeEvent;
    private EvsaTecEvent channelRomanceVolumeEvent;
    private EvsaTecEvent channelWinVolumeEvent;

    private int randomIndex = 0;
    private float randomChannelOverTimeStart;
    private int currentChannel;

    /**
         * Start.
         */
    void Start()
    {
        randomIndex = startFromChannel;
        currentChannel = startFromChannel;
        randomChannelOverTimeStart = randomChannelOverTime;
        SetUpChannelsEvents();
        // Start crossfades directly instead of calling ChangeAnimation, so the channel audio
        // values are not set until the first ChangeAnimation.
        if (objectAnimator != null)
        {
            objectAnimator.CrossFade(animationNames[randomIndex],0.1f);
        }
        /** <summary>
         * Register for the touch callback
         * 
         */ 
        GetComponent<UnityInputDetectorBehaviour>().OnTouch += new UnityInputDetectorBehaviour.TouchHandler(OnTouch);
    }

    /**
     * Update.
     */ 
    void Update()
    {

        if (isTurnONFFanimation)
        {

            // Counts down only while the timer is positive and the flag is on; with the flag off
            // the timer never drops, so no random channel is chosen.
            if (enableRandomChannelOverTime && randomChannelOverTime > 0)
            {
                randomChannelOverTime -= Time.deltaTime;
            }

            if (randomChannelOverTime < 0)
            {
                RandomChannelOverTime();
            }
        }
    }

    private void RandomChannelOverTime()
    {
        // Integer Random.Range excludes the upper bound: with five names this yields 0 to 4, and
        // it may repeat the channel already shown.
        randomIndex = Random.Range(0, animationNames.Count);
        if (objectAnimator != null)
        {
            ChangeAnimation();
        }

        randomChannelOverTime = randomChannelOverTimeStart;
    }

    private void OnTouch(UnityInputDetectorTouch touch)
    {

        if (isTurnONFFanimation)
        {
            if (enableTouchInteraction)
            {
                randomIndex++;
                Debug.Log("RandomIndex: " + randomIndex);
                // Wraps by equality only: with five names, index 4 steps to 5 and resets to 0, but
                // an index already past the end is not reset.
                if (randomIndex == animationNames.Count)
                {
                    randomIndex = 0;
                }

                // The branches inside test currentChannel, the channel shown before this touch,
                // not the index just chosen.
                if (objectAnimator != null)
                {
                    // Channel 1 turns on
                    if (currentChannel == 1)
                    {

                        Invoke("ChangeAnimation", 0.1f);
                        EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipTVOn");
                    }
                    else if (currentChannel == 0)
                    {
                        Invoke("ChangeAnimation", 0.1f);
                        EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipTVOff");
                    }
                    else if (!enableAnimationBetween)
                    {
                        // Any other channel is shown only when enableAnimationBetween is off; with
                        // it on, the touch advances randomIndex without changing the screen.
                        ChangeAnimation();
                    }
                }
            }
        }
        else
        {
            if (enableTouchInteraction)
            {
                randomIndex++;
                Debug.Log("RandomIndex: " + randomIndex);
                if (randomIndex == animationNames.Count)
                {
                    randomIndex = 0;

                }

                // Here the transition clip depends on both ends: leaving channel 1 or 3 plays
                // turnOnTV, otherwise arriving at 1 or 3 plays turnOffTV, and any other change
                // only plays the change-channel sound.
                if (objectAnimator != null)
                {
                    // Channel 1 turns on
                    if (currentChannel == 1 || currentChannel == 3)
                    {
                        objectAnimator.CrossFade("turnOnTV",0.1f);
                        Invoke("ChangeAnimation", 0.7f);
                        EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipTVOn");

                    }
                    else if (randomIndex == 1 || randomIndex == 3)// Channel 2  turns off
                    {
                        objectAnimator.CrossFade("turnOffTV",0.1f);
                        Invoke("ChangeAnimation", 0.6f);
                        EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipTVOff");

                    }
                    else
                    {
                        EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipTVChangeChannel");
                    }

                    // Trace with enableAnimationBetween on: going from 0 to 1, turnOffTV queues
                    // ChangeAnimation at 0.6 s and this branch queues a second one at 0.6 s, both
                    // showing the same index; going from 1 to 2, only the 0.7 s call runs because
                    // randomIndex is 2.
                    if (enableAnimationBetween && randomIndex != 2 && currentChannel != 2)
                    {// play animation between TV state.(Turn On/Turn Off effect using animation)
                        Invoke("ChangeAnimation", 0.6f);
                    }
                    else if (!enableAnimationBetween)
                    {
                        // With transitions off the channel is committed now, replacing any
                        // turnOnTV or turnOffTV crossfade just started, and the delayed call above
                        // repeats it later.
                        ChangeAnimation();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Also reached through Invoke by its string name, so renaming it silently stops the delayed
    /// channel changes.
    /// </summary>
    private void ChangeAnimation()
    {
        objectAnimator.CrossFade(animationNames[randomIndex],0.1f);
        currentChannel = randomIndex;
        AudioOnTVchannels();

    }

    private void SetUpChannelsEvents()
    {
        channelHorrorVolumeEvent = EvsaTecHelper.GetEvent("event:/SFX/spaceship/spaceshipHorrorChannelAudio", false);
        channelActionVolumeEvent = EvsaTecHelper.GetEvent("event:/SFX/spaceship/spaceshipSpaceCollideChannelAudio", false);
        channelRomanceVolumeEvent = EvsaTecHelper.GetEvent("event:/SFX/spaceship/spaceshipRomanceChannelAudio", false);
        channelWinVolumeEvent = EvsaTecHelper.GetEvent("event:/SFX/spaceship/spaceshipSportsChannelAudio", false);
        channelRomanceVolumeEvent.Start();
        channelWinVolumeEvent.Start();
        channelHorrorVolumeEvent.Start();
        channelActionVolumeEvent.Start();
    }

    private void AudioOnTVchannels()
    {
        if (isTV)
        {
            // Matches by animation name rather than index, so reordering animationNames keeps each
            // name's audio; any other name sets all four values to 0.
            if (animationNames[currentChannel] == "channel_01")
            {
                channelActionVolumeEvent.SetValue(100);
                channelHorrorVolumeEvent.SetValue(0);
                channelRomanceVolumeEvent.SetValue(0);
                channelWinVolumeEvent.SetValue(0);
            }
            else if (animationNames[currentChannel] == "channel_02")
            {
                channelWinVolumeEvent.SetValue(1);
                channelHorrorVolumeEvent.SetValue(0);
                channelRomanceVolumeEvent.SetValue(0);
                channelActionVolumeEvent.SetValue(0);

            }
            else if (animationNames[currentChannel] == "channel_03")
            {
                channelHorrorVolumeEvent.SetValue(1);
                channelWinVolumeEvent.SetValue(0);
                channelRomanceVolumeEvent.SetValue(0);
                channelActionVolumeEvent.SetValue(0);
            }
            else if (animationNames[currentChannel] == "channel_04")
            {
                channelRomanceVolumeEvent.SetValue(1);
                channelWinVolumeEvent.SetValue(0);
                channelHorrorVolumeEvent.SetValue(0);
                channelActionVolumeEvent.SetValue(0);

            }
            else
            {
                channelRomanceVolumeEvent.SetValue(0);
                channelWinVolumeEvent.SetValue(0);
                channelHorrorVolumeEvent.SetValue(0);
                channelActionVolumeEvent.SetValue(0);
            }
        }
    }

    private void OnDestroy()
    {
        // These events are assigned only in Start; FMOD's IMMEDIATE stop mode ends them without a
        // fade-out before release.
        channelRomanceVolumeEvent.StopAndReleaseEvent(FMOD.Studio.STOP_MODE.IMMEDIATE);
        channelWinVolumeEvent.StopAndReleaseEvent(FMOD.Studio.STOP_MODE.IMMEDIATE);
        channelHorrorVolumeEvent.StopAndReleaseEvent(FMOD.Studio.STOP_MODE.IMMEDIATE);
        channelActionVolumeEvent.StopAndReleaseEvent(FMOD.Studio.STOP_MODE.IMMEDIATE);
    }
}
