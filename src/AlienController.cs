/*
 * Drives one alien through its feeding cycle. Start wires it to its normal, transforming and
 * variant child controllers. A flower dropped on the alien's enabled collider while it stands in
 * StandIdle1 is turned into a flower type from 1 to 5, which is passed on before the eat animation
 * starts. When eating ends, the normal body is hidden and the matching transform plays. The
 * transform's done event, or the variant's change-back events, show the normal body and return it
 * to idle. A fire breath makes the paired alien laugh, and the body's wave is re-raised as
 * BigETWave.
 */
using UnityEngine;

public class AlienController : MonoBehaviour
{
    [SerializeField]
    private Animator pathAnimator;

    [SerializeField]
    private AlienController            referToAnotherAlien;

    [SerializeField]
    private PandaControllInFeedAlien   panda;

    private NormalETController         normalETController;
    private TransferETControll         transferController;
    private VariantETController        variantETController;
    private InGameUISpace              inGameUISpace;
    /// <summary>
    /// Taken from the normal body in Start; its layer 0 state StandIdle1 gates both feeding and
    /// laughing.
    /// </summary>
    private Animator                   normalETAnimator;

    /// <summary>
    /// 0 means no flower is pending; 1 to 5 come from the PlantType mapping in OnFeedAlien and are
    /// reset to 0 after each eat.
    /// </summary>
    private int                        flowerType;
    /// <summary>
    /// 1 selects the left laugh voice in PlayLaughAni and any other value the right one; Aliens
    /// subscribes to BigETWave only for number 2.
    /// </summary>
    public int                         alienNumber;


    public delegate void ETEventHandler();
    public event ETEventHandler BigETWave;



    // Update is called once per frame
    void Update ()
    {

    }

    void Start()
    {
        // All three child controllers must exist, because Start subscribes to each of them
        // straight away.
        normalETController = GetComponentInChildren<NormalETController>();
        normalETController.EatFlowerFinishedEvent += HandleEatFlowerFinishedEvent;
        normalETController.BigETWaveEvent         += HandleBigETWaveEvent;
        normalETAnimator                           = normalETController.GetComponent<Animator>();

        transferController = GetComponentInChildren<TransferETControll>();
        transferController.TransferDone           += HandleTransferDone;
        transferController.BreathFireHandler      += HandleBreathFireHandler;

        variantETController = GetComponentInChildren<VariantETController>();
        variantETController.ChangeToNormalEvent     += HandleChangeToNormalEvent;
        variantETController.ChangeToNormalDoneEvent += HandleChangeToNormalDoneEvent;

        // With the scene flag set, the alien starts walking here, and the scene does not start it
        // again after the panda's walk.
        if((FeedAlienScene.currentScene as FeedAlienScene).skipPandaWalkingOut)
        {
            AlienWalksOutOfHouse();
        }

        ListenToFlowers();

    }

    void HandleBreathFireHandler()
    {
        // The paired alien only animates if it is in StandIdle1, but its panda laugh plays in
        // either case.
        referToAnotherAlien.PlayLaughAni();
    }

    void HandleTransferDone()
    {
        // Show also re-enables the normal collider; the transform controller hides the element
        // chosen by its own stored flower type.
        normalETController.Show();
        normalETAnimator.SetTrigger("ChangeToNormalIdle");
        transferController.Hide();
    }

    void HandleBigETWaveEvent()
    {
        if(BigETWave != null)
        {
            BigETWave();
        }
    }

    void HandleEatFlowerFinishedEvent()
    {
        // Type 2 only swaps the normal body for its transform; every other type also prepares the
        // variant and makes the panda react with a random surprise.
        if(flowerType != 2)
        {
            transferController.StartTransform();
            normalETController.Hide();
            variantETController.PrepareVariantET();
            panda.PlayRandomSurprise();
        }
        else
        {
            transferController.StartTransform();
            normalETController.Hide();
        }
        
        // The transform controller keeps its own copy from SetFlowerType, so this reset does not
        // change which element Hide or StartChangeBack use.
        flowerType = 0;
    }

    void HandleChangeToNormalDoneEvent()
    {
        // Ends the variant path the same way HandleTransferDone ends the plain one.
        normalETController.Show();
        transferController.Hide();
        normalETAnimator.SetTrigger("ChangeToNormalIdle");
    }

    void HandleChangeToNormalEvent()
    {
        // Fires End on the transform still selected by the transform controller's flower type.
        transferController.StartChangeBack();
    }

    public void AlienWalksOutOfHouse()
    {
        pathAnimator.SetTrigger("Start");
        normalETAnimator.SetTrigger("Start");
    }

    // drag on UI interface
    void ListenToFlowers()
    {
        // The handler added here is removed again in OnDestroy.
        inGameUISpace                  = (InGameUISpace) InGameUI.inGameUI;
        inGameUISpace.OnUIElementTriggered += HandleOnUIElementTriggered;
    }

    void HandleOnUIElementTriggered(UIElement uiElement)
    {
        // A drop counts only if it is a flower and its last raycast hit this alien's normal
        // collider while that collider is enabled, so hidden, eating, clicked or laughing aliens
        // reject it.
        if (uiElement is UIDraggableImageFlower)
        {
            UIDraggableImageFlower flower = (UIDraggableImageFlower)uiElement;
            
            if (flower.GetLastRaycastedCollider() == normalETController.collider && normalETController.collider.enabled == true)
            {
                OnFeedAlien(flower);
            }
        }
    }
    
    void OnFeedAlien(UIDraggableImageFlower flower)
    {
        // Turned off first so no second flower can land while this one is handled; Show and the
        // normal controller's handlers turn it back on.
        normalETController.collider.enabled = false;
        
        PlantType planet = flower.PlantTypeEnum;
        // Example: a GasStation flower gives 2, which the transform controller later turns into
        // transferET[1].
        switch (planet)
        {
            case PlantType.Plant_Pigtv:
                flowerType = 1;
                break;
            case PlantType.Plant_GasStation:
                flowerType = 2;
                break;
            case PlantType.Plant_Earth:
                flowerType = 3;
                break;
            case PlantType.Plant_Feedalien:
                flowerType = 4;
                break;
            case PlantType.Plant_Blackhole:
                flowerType = 5;
                break;
            default:
                flowerType = 0;
                // Unmapped plants leave flowerType at 0 and only log the enum value.
                Debug.Log("" + planet);
                break;
        }
        
        if(flowerType != 0)
        {
            // Eating starts only from StandIdle1 on layer 0; otherwise the drop is ignored.
            if(normalETAnimator.GetCurrentAnimatorStateInfo(0).IsName("StandIdle1"))
            {
                EvsaTecHelper.PlayOneShot("event:/VO/feedAliensVO/AlienEat");
                // Both controllers get the type before EatFlower, because the eat-finished handler
                // starts the transform chosen by it.
                transferController.SetFlowerType(flowerType);
                variantETController.SetFlowerType(flowerType);
                normalETAnimator.SetTrigger("EatFlower");
            }
            
        }
        
    }
    
    /// <summary>
    /// Detaches from the child controllers and the UI so their events stop reaching this destroyed
    /// alien.
    /// </summary>
    void OnDestroy()
    {
        transferController.TransferDone              -= HandleTransferDone;
        inGameUISpace.OnUIElementTriggered           -= HandleOnUIElementTriggered;
        variantETController.ChangeToNormalEvent      -= HandleChangeToNormalEvent;
        variantETController.ChangeToNormalDoneEvent  -= HandleChangeToNormalDoneEvent;
            
        normalETController.EatFlowerFinishedEvent    -= HandleEatFlowerFinishedEvent;
        transferController.BreathFireHandler         -= HandleBreathFireHandler;
    }

    /// <summary>
    /// Called by the paired alien. The laugh voice and animation play only from StandIdle1, with
    /// the collider off while it runs, but the panda laughs every time.
    /// </summary>
    public void PlayLaughAni()
    {
        if(normalETAnimator.GetCurrentAnimatorStateInfo(0).IsName("StandIdle1"))
        {
            if(alienNumber == 1)
            {
                EvsaTecHelper.PlayOneShot("event:/VO/feedAliensVO/LeftAlienLaugh");
            }
            else
            {
                EvsaTecHelper.PlayOneShot("event:/VO/feedAliensVO/RightAlienLaugh");
            }
          
            normalETController.collider.enabled = false;
            normalETAnimator.SetTrigger("Laugh");
        }
        
        panda.PlayRandomLaugh();
    }
}
