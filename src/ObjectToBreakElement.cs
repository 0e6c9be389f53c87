/*
 * A freed piece of a broken object that can be fed to the robot. Dragging arms CanStopRobot.
 * Touching the robot while armed, and while it accepts food, sets elementOnRobot and stops it;
 * leaving clears the flag and checks for resuming after 2 s. Releasing while elementOnRobot is set
 * hands breakObjectType to robot.AddElement and removes the piece from the gravity and
 * interactive-object managers. Fade-out pieces instead fade over 5 s and unregister on completion.
 */
using UnityEngine;

public class ObjectToBreakElement : MonoBehaviour {
    [SerializeField]
    private BreakObjectType breakObjectType;
    /// <summary>
    /// Trigger checks and AddElement use this serialized robot, while the food flag and the resume
    /// coroutine go through Robot.instance.
    /// </summary>
    [SerializeField]
    private Robot robot;
    private bool elementOnRobot = false;
    private bool CanBeAddToTheRobot = false;
    private bool CanStopRobot = false;
    private Drag drag;
    private bool takeFromRobot = true;


    public bool TakeFromRobot
    {
        get
        {
            return takeFromRobot;
        }
        set
        {
            takeFromRobot = value;
        }
    }

    public BreakObjectType BreakObjectType
    {
        get
        {
            return breakObjectType;
        }
    }

    void Awake()
    {

        drag = gameObject.GetComponent<Drag>();
        drag.OnDragStart+=new Drag.DragHandler(OnDragStart);
        drag.OnDragEnd += new Drag.DragHandler(OnDragEnd);
    }

    void OnDragStart(Drag drag)
    {
        CanStopRobot = true;
        CanBeAddToTheRobot = false;
        AudioToPlayOnDrag(breakObjectType);
    }

    void OnDragEnd(Drag drag)
    {
        CanStopRobot = false;
        // Set just before the test, so the release outcome depends only on elementOnRobot.
        CanBeAddToTheRobot = true;
        if ( CanBeAddToTheRobot & elementOnRobot)
        {
            elementOnRobot = false;
            robot.AddElement(breakObjectType);
            RoomController.Instance.GravityController.RemoveFromListObjectToControleByGravityManager(gameObject);
            RoomController.Instance.InteractiveObjectManager.RemoveNullAndTheInteractiveObjects(gameObject);
            

        }
    }

    private void OnTriggerEnter(Collider colli)
    {
        if ( breakObjectType == BreakObjectType.Pyramid )
        {
        }
        else if ( breakObjectType == BreakObjectType.Flowers )
        {
        }
        if (colli.transform == robot.transform & CanStopRobot && Robot.instance.CanAddFoodTotheRobot)
        {
            elementOnRobot = true;
            print("OnEnter");
            robot.StopRobot();
        }
    }

    private void OnTriggerExit(Collider colli)
    {
        // Unlike entry, leaving does not check whether the robot accepts food.
        if (colli.transform == robot.transform&CanStopRobot )
        {
            elementOnRobot = false;
            print("OnExit");
            // Restarts the check so only one resume check from this piece is pending.
            StopAllCoroutines();
            StartCoroutine(Robot.instance.CheckIfRobotMoveCanBeResume(2f));
        }
    }

    public void FadeOutElementsToFadeOut()
    {
        gameObject.collider.enabled = true;
        gameObject.transform.GetChild(0).collider.enabled = true;
        gameObject.rigidbody.isKinematic = false;
        LeanTweenParams p = new LeanTweenParams();
        // Completion is sent by name to this same object.
        p.onComplete = "OnBreakObjectToElementsComplete";
        p.onCompleteTarget = gameObject;
        LeanTween.alpha( gameObject.transform.GetChild( 0 ).gameObject, 0, 5f,p.ToHash());  
    }

    public void OnBreakObjectToElementsComplete()
    {
            RoomController.Instance.GravityController.RemoveFromListObjectToControleByGravityManager(
                gameObject);
            RoomController.Instance.
                InteractiveObjectManager.RemoveNullAndTheInteractiveObjects(gameObject);
    }

    void AudioToPlayOnDrag(BreakObjectType breakObjectType)
    {
        if (breakObjectType == BreakObjectType.Pyramid)
        {
            EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipPyramid");
        }
        else if (breakObjectType == BreakObjectType.Flowers)
        {
            // Flowers reuse the trophy selection sound event.
            EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipTrophySelectNew");
        }
    }
}
