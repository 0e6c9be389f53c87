/*
 * Controls the alien's normal body, covering taps, idle variation, voices and showing or hiding. A
 * tap fires Click, plays a laugh about one time in five or a short voice otherwise, and disables
 * the collider until ClickFinished. While idle2 is enabled in StandIdle1, Update checks every 8
 * seconds and with about 60% odds plays StandIdle2. EnableIdle2 clears that state.
 * EatFlowerFinished and OnBigETWave raise the events AlienController listens to.
 */
using UnityEngine;

public class NormalETController : MonoBehaviour
{
    private Animator                   normalETAnimator;
    /// <summary>
    /// Time.time of the last idle2 check or of enabling idle2.
    /// </summary>
    private float                      timeManager;
    private bool                       idle2Enabled;
    /// <summary>
    /// True from triggering StandIdle2 until EnableIdle2 runs again, so the variant is not
    /// retriggered meanwhile.
    /// </summary>
    private bool                       isStandIdle2Playing;
    private UnityInputDetectorBehaviour       input;
    private EvsaTecEvent                heliEvent;
    
    [SerializeField]
    private Transform                  model;
    [SerializeField]
    private Transform                  scarf;

    public delegate void TransfromHandler();
    public event TransfromHandler      EatFlowerFinishedEvent;
    public event TransfromHandler      BigETWaveEvent;

    // Use this for initialization
	void Start ()
    {
        normalETAnimator = GetComponent<Animator>();
        input         = GetComponent<UnityInputDetectorBehaviour>();
        input.OnTouch += Input_OnTouch;

        heliEvent = EvsaTecHelper.GetEvent("event:/SFX/feed/feedALienHeli",true);
	}

    void Input_OnTouch( UnityInputDetectorTouch touch )
    {
        GetComponent<Animator>().SetTrigger("Click");
        // A roll below 0.2 gives a laugh, so roughly 20% of taps.
        if(Random.Range(0f,1f) < 0.2f)
        {
            PlayLaughSound();

        }
        else
        {
            PlayShortSound();
        }
        // Off until ClickFinished so taps during the click animation are ignored.
        collider.enabled = false;
    }

    void ClickFinished()
    {
        collider.enabled = true;
    }

    void StartHeliSound()
    {
        heliEvent.Start();
    }

    void StopHeliSound()
    {
        heliEvent.Stop( FMOD.Studio.STOP_MODE.ALLOWFADEOUT );
    }

    void StopAndReleaseHeliSound()
    {
        // Unlike StopHeliSound, this also releases the FMOD event instance.
        heliEvent.StopAndReleaseEvent( FMOD.Studio.STOP_MODE.ALLOWFADEOUT );
    }

    // Update is called once per frame
    void Update ()
    {

        if (normalETAnimator.GetCurrentAnimatorStateInfo(0).IsName("StandIdle1"))
        {
            if(idle2Enabled == true && isStandIdle2Playing == false)
            {
                // Example: after a check at 10 s, the next comes after 18 s. A roll above 0.4
                // plays StandIdle2; otherwise the timer restarts for another 8 s.
                if (Time.time - timeManager > 8)
                {
                    float randomNumber = UnityEngine.Random.Range(0f, 1f);
                    if ( randomNumber > 0.4f)
                    {
                        // The collider stays off during StandIdle2 until EnableIdle2 turns it back
                        // on.
                        collider.enabled = false;
                        normalETAnimator.SetTrigger("StandIdle2");
                        isStandIdle2Playing = true;
                        PlayShortSound();
                        timeManager = Time.time;
                    }

                    timeManager = Time.time;
                }
            }
        }


    }
    void PlayShortSound()
    {
        if(scarf != null)
        {
            EvsaTecHelper.PlayOneShot("event:/VO/feedAliensVO/LeftAlienShort");
        }
        else
        {
            EvsaTecHelper.PlayOneShot("event:/VO/feedAliensVO/RightAlienShort");
        }
        
    }

    void PlayLaughSound()
    {
        if(scarf != null)
        {
            EvsaTecHelper.PlayOneShot("event:/VO/feedAliensVO/LeftAlienLaugh");
        }
        else
        {
            EvsaTecHelper.PlayOneShot("event:/VO/feedAliensVO/RightAlienLaugh");
        }
    }

    void OnBigETWave()
    {
        PlayShortSound();

        if(BigETWaveEvent != null)
        {
            BigETWaveEvent();
        }
    }

    void EnableIdle2()
    {
        // The timer restarts only when idle2 goes from off to on; later calls just clear the
        // StandIdle2 flag and restore the collider.
        if( idle2Enabled == false)
        {
            idle2Enabled = true;
            timeManager = Time.time;
        }

        isStandIdle2Playing = false;

        if(collider.enabled == false)
        {
            collider.enabled = true;
        }
    }

    void DisableIdle2()
    {
        // Stops idle variation and tapping together.
        idle2Enabled = false;
        collider.enabled = false;
    }

    void EnableTheCollider()
    {
        collider.enabled = true;
    }

    public void Hide()
    {
        model.gameObject.SetActive(false);
        // A hidden body cannot be tapped or fed; Show restores both.
        collider.enabled = false;
    }

    public void Show()
    {
        model.gameObject.SetActive(true);
        collider.enabled = true;
    }

    /// <summary>
    /// Leaves only the scarf child of model active; with scarf null, every child is hidden.
    /// </summary>
    void HideBodyShowScarf()
    {
        for(int i = 0; i < model.childCount; ++i)
        {
            model.GetChild(i).gameObject.SetActive(model.GetChild(i) == scarf);
        }
    }

    void EatFlowerFinished()
    {
        if(EatFlowerFinishedEvent != null)
        {
            // AlienController starts the transform for the fed flower on this event.
            EatFlowerFinishedEvent();
        }
    }

    void PlayAlienFallSound()
    {
        EvsaTecHelper.PlayOneShot( "event:/SFX/feed/feedAlienFall" );
    }

    void PlayFootStepSound()
    {
        EvsaTecHelper.PlayOneShot( "event:/SFX/feed/feedFootstepsIndividualNoLoop" );
    }

    void PlayPlantFallSound()
    {
        EvsaTecHelper.PlayOneShot( "event:/SFX/feed/feedEyePop" );
    }

    void PlayPlantGrowShortSound()
    {
        EvsaTecHelper.PlayOneShot( "event:/SFX/feed/feedALienPlantGrowShort" );
    }

    void OnDestroy()
    {
        input.OnTouch -= Input_OnTouch;

    }
}
