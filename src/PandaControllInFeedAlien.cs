/*
 * Fronts the panda for the feed scene. It relays the body's walk-out-finished event once as
 * pandaWalksOutFinished and starts the walk out of the spaceship. It also plays the wave-back,
 * surprise and laugh reactions requested by the scene and the aliens. Each reaction pairs an
 * animator trigger with a voice line; surprise and laugh pick one of two triggers at even odds.
 */
using UnityEngine;

public class PandaControllInFeedAlien : MonoBehaviour
{
    public delegate void PandaEventHandler();
    public event PandaEventHandler      pandaWalksOutFinished;
 
    private PandaAnimationControll      pandaAnimation;

    [SerializeField]
    private Animator                    pandaWalkPathAnimator ;
    [SerializeField]
    private Animator                    pandaAnimator;

    void Start ()
    {
        pandaAnimation = GetComponentInChildren<PandaAnimationControll>();
        pandaAnimation.PandaWalksOutFinishedEvent += PandaWalksOutFinished;
    }

    // Update is called once per frame
    void Update ()
    {
        
    }

    void PandaWalksOutFinished()
    {
        if(pandaWalksOutFinished != null)
        {
            pandaWalksOutFinished();
        }

        // Detaches after the first relay, so the walk-out is reported only once.
        pandaAnimation.PandaWalksOutFinishedEvent -= PandaWalksOutFinished;
    }

    public  void PandaWalksOutOfSpaceShip()
    {
        EvsaTecEvent pandaWalksFanfare = EvsaTecHelper.GetEvent("event:/VO/feedAliensVO/3D_animal_panda_pandaWalk_Aliens", true);
        pandaWalksFanfare.Start();
       
        // The path animator moves the panda while the body animator plays its walk; both triggers
        // are set together.
        pandaWalkPathAnimator.SetTrigger("WalkOutOfSpaceShip");
        pandaAnimator.SetTrigger("WalkOutOfSpaceship");
        // Scales the panda body to one over 5.33 seconds during the walk.
        LeanTween.scale(pandaAnimator.gameObject, Vector3.one, 5.33f);
    }

    public void PandaWaveBack()
    {
        EvsaTecHelper.PlayOneShot("event:/VO/feedAliensVO/3D_animal_panda_pandaWave_Aliens");
        pandaAnimator.SetTrigger("PandaWaveBack");
    }

    public void PlayRandomSurprise()
    {
        // Above 0.5 plays SurpriseOne, otherwise SurpriseTwo; the same voice line follows both.
        if(Random.Range(0f, 1f) > 0.5f)
        {
            pandaAnimator.SetTrigger("SurpriseOne");
        }
        else
        {
            pandaAnimator.SetTrigger("SurpriseTwo");
        }


        EvsaTecHelper.PlayOneShot("event:/VO/feedAliensVO/3D_animal_panda_pandaSurprise1_Aliens");
    }

    public void PlayRandomLaugh()
    {
        // Each laugh trigger has its own voice line.
        if(Random.Range(0f,1f) > 0.5f)
        {
            EvsaTecHelper.PlayOneShot("event:/VO/feedAliensVO/3D_animal_panda_pandaLaugh1_Aliens");
            pandaAnimator.SetTrigger("LaughOne");
        }
        else
        {
            EvsaTecHelper.PlayOneShot("event:/VO/feedAliensVO/3D_animal_panda_pandaLaugh2_Aliens");
            pandaAnimator.SetTrigger("LaughTwo");
        }
    }
}
