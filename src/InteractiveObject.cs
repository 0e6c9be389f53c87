/*
 * Wraps a draggable physics object: it records its defaults, forwards Drag start and end events,
 * and lets other code attach or remove drag handlers without reaching the Drag component. A linked
 * shelf is marked in use until the object is first dragged. For objects that also carry a
 * Collectable, the first drag that finds firstTimeParticle destroys it and saves the reward as
 * AlreadyInTheBag. Every drag of a collectable plays a type-specific sound, and collisions play
 * drop or bounce sounds only while gravity is on.
 */
using UnityEngine;

public class InteractiveObject : MonoBehaviour {
    [SerializeField]
    private Drag drag;
    [SerializeField]
    private Shelf shelf;
    public InteractiveObjectType type;
    [SerializeField]
    private InteractiveObjectStateMachine stateMachine;


    private Quaternion defaultRotation;
    private Vector3 defaultScale;
    private UnityInputDetectorBehaviour interactiveObjectInputDector;
    private bool isDragged;
    /// <summary>
    /// Placeholders; Awake overwrites both with the rigidbody's own values, which OrignalRigidbody
    /// later restores.
    /// </summary>
    private float rigidbodyOrginalMass = 0.1f;
    private float rigidbodyOrginaldrag = 0.1f;
    public bool enableOnCollisionEnter=true;
    public bool isfirstTime=true; // need it to toggle the shelf when the object in the shelf for the first time.
    public Quaternion DefaultRotation
    {
        get
        {
            return defaultRotation;
        }
    }

    public Vector3 DefaultScale
    {
        get
        {
            return defaultScale;
        }
    }

    public bool IsDragged
    {
        get
        {
            return isDragged;
        }
    }

    public InteractiveObjectStateMachine StateMachine
    {
        get
        {
            return stateMachine;
        }
    }

    void Awake()
    {
        // While isfirstTime holds, the object counts as sitting on its shelf.
        if ( isfirstTime && shelf != null )
        {
            shelf.inUse = true;
        }
        rigidbodyOrginalMass = rigidbody.mass;
        rigidbodyOrginaldrag = rigidbody.drag;
        drag.OnDragStart += new Drag.DragHandler(OnDragStart);
        drag.OnDragEnd += new Drag.DragHandler(OnDragEnd);
        defaultRotation = transform.rotation;
        // DefaultScale is always one on each axis, not the transform's scale at Awake.
        defaultScale = new Vector3(1, 1, 1);
        interactiveObjectInputDector = GetComponent<UnityInputDetectorBehaviour>();
    }
    /// <summary>
    /// Enable or disable touch functionlality for this object.
    /// </summary>
    public void EnableDrag(bool val)
    {
        // Switches only the input detector component; the Drag subscriptions stay in place.
        interactiveObjectInputDector.enabled = val;
    }

    public void AddDragEndEvent(Drag.DragHandler handler)
    {
        drag.OnDragEnd += handler;
    }
     
    public void RemoveDragEndEvent(Drag.DragHandler handler)
    {
        drag.OnDragEnd -= handler;
    }

    public void AddDragBeginEvent(Drag.DragHandler handler)
    {
        drag.OnDragStart += handler;
    }

    public void RemoveDragBeginEvent(Drag.DragHandler handler)
    {
        drag.OnDragStart -= handler;
    }
    /// <summary>
    /// Used to set object rigidbody to be kinematic
    /// </summary>
    /// <param name="isKinematic"></param>
    public void SetIsKinematic(bool isKinematic)
    {
        rigidbody.isKinematic = isKinematic;
    }

    public void EnableOnCollisionEnter(bool enableOnCollision)
    {
        enableOnCollisionEnter = enableOnCollision;
    }

    public void OnDragStart(Drag dg)
    {
        // isfirstTime turns false only when a Collectable's firstTimeParticle is found, so objects
        // without one clear shelf.inUse again on every drag.
        if ( isfirstTime && shelf != null )
        {
            shelf.inUse = false;
        }

        isDragged = true;
        if( gameObject.GetComponent<Collectable>() != null )
        {
            // The particle marks a collectable never picked up; destroying it here means the
            // reward is saved only on this first drag.
            if (gameObject.GetComponent<Collectable>().firstTimeParticle != null)
            {
                Destroy(gameObject.GetComponent<Collectable>().firstTimeParticle.gameObject);
                RewardLoaderSaver.GetInstance().SaveReward(gameObject.GetComponent<Collectable>(),
                                                           RewardCollectStatus.AlreadyInTheBag);
                isfirstTime = false;



            }
            // Plays on every drag of a collectable, not only the first.
            AudioToPlayOnDrag(gameObject.GetComponent<Collectable>().collectableType);
        }

    }

    public void OnDragEnd(Drag dragEnd)
    {
        isDragged = false;
    }

    /// <summary>
    /// Undoes mass and drag changes made elsewhere, using the values captured in Awake.
    /// </summary>
    public void OrignalRigidbody()
    {
        rigidbody.mass = rigidbodyOrginalMass;
        rigidbody.drag = rigidbodyOrginaldrag;
    }

    private void OnCollisionEnter(Collision colli)
    {
        // Relies on RoomController.Instance existing whenever a collision happens.
        if ( RoomController.Instance.GravityController.GravityIsOn )
        {
            if ( gameObject.GetComponent<Collectable>() != null && gameObject.GetComponent<Collectable>().collectableType == CollectableType.Trophy )
            {
                EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipDropTrophy");
            }
            else if ( gameObject.GetComponent<Collectable>() != null && gameObject.GetComponent<Collectable>().collectableType == CollectableType.Ball )
            {
                EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipBallBounce");
            }
        }
    }

    void AudioToPlayOnDrag(CollectableType collectableType)
    {
      
        // Ball has no selection sound; it is heard only through the bounce in OnCollisionEnter.
        if (collectableType == CollectableType.Ball)
        {

        }
        else if (collectableType == CollectableType.Balloon)
        {
            EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipBalloonSelect");
        }
        else if (collectableType == CollectableType.Flower_vase)
        {
            EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipVase");
        }
        else if (collectableType == CollectableType.Pyramid)
        {
            EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipPyramid");
        }
        else if (collectableType == CollectableType.Trophy)
        {
            EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipTrophySelectNew");
        }
    }
}
