/*
 * Lets a draggable object shatter when dropped onto a chosen collider. Releasing it at world
 * height 1 or above arms canBeBreak. A trigger contact with objectToBreakOnCollision, while armed
 * and while gravity is on, frees the listed pieces: they are reparented, given physics, hooked to
 * DefaultActivity's drag handlers and pushed, while the fade-out pieces fade and unregister
 * themselves. The whole object is then removed from the gravity and interactive-object managers.
 * If takeFromRobot is false, starting a drag lifts it off the robot first.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectToBreak : MonoBehaviour {
    [SerializeField]
    private List<ObjectToBreakElement> elements;
    [SerializeField]
    private List<ObjectToBreakElement> elementsToFadeOut;
    [SerializeField]
    private Transform objectToBreakOnCollision;
    [SerializeField]
    private Transform paretElementsToObject;

    private Drag drag;
    private bool canBeBreak = false;
    /// <summary>
    /// False means the object currently sits on the robot; it is set from outside through
    /// TakeFromRobot.
    /// </summary>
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

    void Awake()
    {
        drag = gameObject.GetComponent<Drag>();
        drag.OnDragStart += new Drag.DragHandler(OnDragStart);
        drag.OnDragEnd += new Drag.DragHandler(OnDragEnd);
    }

    void OnDragStart(Drag drag)
    {
       
        if ( !takeFromRobot)
        {

            transform.parent = paretElementsToObject;
            // Lets the robot take food again, closes it and schedules its move check after 0.5 s.
            Robot.instance.CanAddFoodTotheRobot = true;
            Robot.instance.RobotAnimator.CrossFade("close",0.3f);
            StopAllCoroutines();
            StartCoroutine(Robot.instance.CheckIfRobotMoveCanBeResume(0.5f));
            takeFromRobot = true;
            canBeBreak = false;
        }
        else
        {
            canBeBreak = false;
        }
    }

    void OnDragEnd(Drag drag)
    {
        // A release below height 1 leaves the object unarmed, so it will not break on contact.
        if ( transform.position.y >= 1 )
        {
            canBeBreak = true;
        }
    }

    private void OnTriggerEnter(Collider colli)
    {
        if ( colli.transform == objectToBreakOnCollision & canBeBreak )
        {
            EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipRobot");
            BreakObjectToElements();
            // Cleared even when gravity is off and nothing broke, so another drag and release is
            // needed.
            canBeBreak = false;
            
        }
    }

    private void BreakObjectToElements()
    {
        if ( RoomController.Instance.GravityController.GravityIsOn )
        {
            // Assumes this object also has a Collectable; the type only picks the break sound.
            if(gameObject.GetComponent<Collectable>().collectableType==CollectableType.Pyramid)
            {
                EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipPyramidBreak");
            }
            else if (gameObject.GetComponent<Collectable>().collectableType == CollectableType.Flower_vase)
            {
                EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipVaseBreak");
            }
            foreach ( ObjectToBreakElement element in elements )
            {
                element.transform.parent = paretElementsToObject;
                element.collider.enabled = true;
                element.transform.GetChild(0).collider.enabled = true;
                element.rigidbody.isKinematic = false;
                element.GetComponent<InteractiveObject>().AddDragEndEvent(DefaultActivity.instance.OnReleaseAnimal);
                element.GetComponent<InteractiveObject>().AddDragBeginEvent(DefaultActivity.instance.OnDragBegin);
                // The int overload excludes 200, giving 100 to 199; for example, 150 pushes with
                // (150, 150, 150), the same on every axis.
                float force = UnityEngine.Random.Range( 100, 200 );
                Vector3 adding = new Vector3( force, force, force );
                element.rigidbody.AddForce( adding );

            }

            foreach ( ObjectToBreakElement element in elementsToFadeOut )
            {
                element.transform.parent = paretElementsToObject;
                element.FadeOutElementsToFadeOut();
            }

            // The object is only unregistered here, not destroyed.
            RoomController.Instance.GravityController.RemoveFromListObjectToControleByGravityManager(gameObject);
            RoomController.Instance.InteractiveObjectManager.RemoveNullAndTheInteractiveObjects(gameObject);
        }
    }

    private void FadeOutElementsToFadeOut()
    {
        foreach ( ObjectToBreakElement element in elementsToFadeOut )
        {
            element.transform.parent = paretElementsToObject;
            element.collider.enabled = true;
            element.transform.GetChild(0).collider.enabled = true;
            element.rigidbody.isKinematic = false;
            // Each tween reports to this object, so OnBreakObjectToElementsComplete runs once per
            // piece, and each run unregisters every fade-out piece.
            LeanTweenParams p = new LeanTweenParams();
            p.onComplete = "OnBreakObjectToElementsComplete";
            p.onCompleteTarget = gameObject;
            LeanTween.alpha( element.transform.GetChild(0).gameObject, 0, 2f,p.ToHash());   
        }
    }

    public void OnBreakObjectToElementsComplete()
    {
        foreach ( ObjectToBreakElement element in elementsToFadeOut )
        {
            RoomController.Instance.GravityController.RemoveFromListObjectToControleByGravityManager(
                element.gameObject);
            RoomController.Instance.
                InteractiveObjectManager.RemoveNullAndTheInteractiveObjects(element.gameObject);
        }
    }
}
