/*
 * A draggable food item: Drag callbacks switch its collider and rigidbody between trigger,
 * kinematic and physics states, and each callback is re-raised as a Food event for listeners such
 * as FoodDetection. While CanBeEaten is set, every Update holds the body kinematic without
 * gravity. OnEatingComplete then disables input, raises FoodEaten, and returns the item to its
 * parent and to the position captured in Start.
 */
using UnityEngine;

public class Food : MonoBehaviour
{
    public delegate void FoodHandler(Food food);
    public event FoodHandler FoodDragStart;
    public event FoodHandler FoodDrag;
    public event FoodHandler FoodDragEnd;
    public event FoodHandler FoodEaten;

    private Drag drag;
    private UnityInputDetectorBehaviour touch;
    [SerializeField]
    private Renderer[] targetRenderers;
    /// <summary>
    /// World position recorded in Start; OnEatingComplete moves the food back here.
    /// </summary>
    private Vector3 backPoint;
    private float reEnableTime;
    private float movebackTime;
    [SerializeField]
    private Vector3 dragRotation;
    [SerializeField]
    private Collider collisionToIgnore;
    [SerializeField]
    private Transform foodParent;
    [SerializeField]
    private bool firstFoodItem;
    private bool startEating;
    private bool finishedEating;
    private bool beingDragged;     // if object is being taken away by user
    private bool firstBiteBitten;
    public float firstBiteTime;
    public float secondBiteTime; 
    private bool isFloating;
    private bool canPlaySound;
    private EffectsType foodEffectType;

    [SerializeField]
    private int foodID;

    #region Getters and Setters

    public Collider CollisionToIgnore
    {
        get { return collisionToIgnore; }
    }

    public bool CanBeEaten
    {
        get { return startEating; }
        set { startEating = value; }
    }

    public bool FirstBiteBitten
    {
        get { return firstBiteBitten; }
        set { firstBiteBitten = value; }
    }

    public bool FinishedEating
    {
        get { return finishedEating; }
        set { finishedEating = value; }
    }

    public float ReEnableTime
    {
        get { return reEnableTime; }
        set { reEnableTime = value; }
    }

    public float MoveBackTime
    {
        get { return movebackTime; }
        set { movebackTime = value; }
    }

    public bool BeingDragged
    {
        get { return beingDragged; }
    }

    public Drag FoodDragComponent
    {
        get { return drag; }
    }

    public UnityInputDetectorBehaviour Touch
    {
        get { return touch; }
    }

    public Vector3 BackPoint
    {
        get { return backPoint; }
    }
    
    public int FoodID
    {
        get { return foodID; }
    }

    public EffectsType FoodEffectType
    {
        get { return foodEffectType; }
        set { foodEffectType = value; }
    }

    #endregion

    /// <summary>
    /// Needs Drag and UnityInputDetectorBehaviour on the same object; if GetComponent returns null
    /// for Drag, the first subscription throws.
    /// </summary>
    private void Awake()
    {
		drag = GetComponent<Drag>();
        drag.OnDragStart += new Drag.DragHandler(OnDragStart);
        drag.OnDrag += new Drag.DragHandler(OnDrag);
        drag.OnDragEnd += new Drag.DragHandler(OnDragFinish);
        touch = GetComponent<UnityInputDetectorBehaviour>();
    }

    /// <summary>
    /// These timing defaults overwrite any value assigned through MoveBackTime or ReEnableTime
    /// before Start runs.
    /// </summary>
    public virtual void Start()
    {
        backPoint = gameObject.transform.position;
        movebackTime = 0.2f;
        reEnableTime = 2f;
    }

    public virtual void Update()
    {
        Eat();
    }

    /// <summary>
    /// Runs every frame from Update. It only freezes the body and never unfreezes it; OnDrag and
    /// OnDragFinish make it non-kinematic again.
    /// </summary>
    public virtual void Eat()
    {
        if (startEating)
        {
            rigidbody.isKinematic = true;
            rigidbody.useGravity = false;
        }
    }

    public Renderer[] TargetRenderers
    {
        get { return targetRenderers; }
    }

    public void EnableTouch(bool val)
    {
        collider.enabled = val;
        touch.enabled = val;
        drag.enabled = val;
    }

    /// <summary>
    /// Detaching from the parent lets the food move freely in world space. A non-floating item
    /// becomes a trigger so it passes through colliders while carried; a floating one is made
    /// kinematic instead.
    /// </summary>
    public virtual void OnDragStart(Drag drag)
    {
        transform.parent = null;
        canPlaySound = true;

        if (!isFloating)
            {
            collider.isTrigger = true; 
        }
        else
        {
            rigidbody.isKinematic = true;
        }
        if (FoodDragStart != null)
        {
            FoodDragStart(this);
        }
        // The ignore pair is set again on every drag start; setting it to true when it is already
        // ignored has no further effect.
        if (collisionToIgnore != null)
        {
            Physics.IgnoreCollision(collider, collisionToIgnore, true);
        }
    }

    /// <summary>
    /// Raised on each drag update, so the body is made non-kinematic again every frame, even though
    /// the start handler may have frozen it.
    /// </summary>
    private void OnDrag(Drag drag)
    {
        beingDragged = true;
        gameObject.rigidbody.isKinematic = false;
        if (FoodDrag != null)
        {
            FoodDrag(this);
        }
    }

    /// <summary>
    /// If eating has begun, the body stays kinematic so physics does not move it; otherwise it
    /// falls normally. beingDragged is cleared only after FoodDragEnd fires, so listeners still
    /// read true.
    /// </summary>
    public virtual void OnDragFinish(Drag drag)
    {
        collider.isTrigger = false;
        isFloating = false;
        if (!startEating)
        {
            rigidbody.isKinematic = false;
        }
        else
        {
            rigidbody.isKinematic = true;
        }
        if (FoodDragEnd != null)
        {
            FoodDragEnd(this);
        }
        beingDragged = false;
    }

    /// <summary>
    /// Touch is disabled before FoodEaten fires and stays off until EnableTouch(true) is called.
    /// Afterwards the position, eating flag and move-back time are reset for reuse.
    /// </summary>
    public virtual void OnEatingComplete()
    {
        EnableTouch(false);       
        if (FoodEaten != null)
        {
            FoodEaten(this);
        }
        if(foodParent != null)
        {
            transform.parent = foodParent;
        }
        transform.position = backPoint;
        startEating = false;
        movebackTime = 0.2f;
    }

    /// <summary>
    /// renderer is an index into targetRenderers; an index outside the array throws.
    /// </summary>
    public void FadeTo(float alpha, float duration, int renderer)
    {
        LeanTween.alpha(targetRenderers[renderer].gameObject, alpha, duration);
    }

    /// <summary>
    /// FoodDetection subscribes and unsubscribes by method through these, so its plate handler can
    /// be detached without touching other handlers.
    /// </summary>
    public void AddDragStartHandler(FoodHandler handler)
    {
        FoodDragStart += handler;
    }

    public void RemoveDragStartHandler(FoodHandler handler)
    {
        FoodDragStart -= handler;
    }
}
