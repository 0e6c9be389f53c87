using UnityEngine;

/// <summary>
/// A baby animal in the spaceship room: dragged around by the player, it sits, floats or stands
/// on the ground as its state machine says. InteractiveObject is its sibling for objects.
/// </summary>
public class Animal : MonoBehaviour {
    [SerializeField]
    private Drag drag;
    [SerializeField]
    private AnimalType animalType;
    private AnimalStateMachine stateMachine;
    private bool isDragged;

    public AnimalType AnimalType
    {
        get { return animalType; }
    }

    public bool IsDragged
    {
        get { return isDragged; }
    }

    /// <summary>
    /// Made on first use, so activities can start states before this animal's Awake.
    /// </summary>
    public AnimalStateMachine StateMachine
    {
        get
        {
            if (stateMachine == null)
            {
                stateMachine = new AnimalStateMachine(this);
            }
            return stateMachine;
        }
    }

    void Awake()
    {
        drag.OnDragStart += OnDragStart;
        drag.OnDragEnd += OnDragEnd;
    }

    void OnDestroy()
    {
        drag.OnDragStart -= OnDragStart;
        drag.OnDragEnd -= OnDragEnd;
    }

    public void AddDragEndEvent(Drag.DragHandler handler)
    {
        drag.OnDragEnd += handler;
    }

    public void AddDragBeginEvent(Drag.DragHandler handler)
    {
        drag.OnDragStart += handler;
    }

    public void RemoveDragBeginEvent(Drag.DragHandler handler)
    {
        drag.OnDragStart -= handler;
    }

    public void SetIsKinematic(bool isKinematic)
    {
        rigidbody.isKinematic = isKinematic;
    }

    void OnDragStart(Drag dragStart)
    {
        isDragged = true;
    }

    /// <summary>
    /// Let go, the animal is on the ground again, or floats while the room's gravity is off,
    /// unless an activity takes it.
    /// </summary>
    void OnDragEnd(Drag dragEnd)
    {
        isDragged = false;
        if (StateMachine.GetCurrentStateName() == StateEnum.DragState)
        {
            bool gravityOn = RoomController.Instance.GravityController.GravityIsOn;
            rigidbody.useGravity = gravityOn;
            StateMachine.StartState(gravityOn ? new AnimalState() : new AnimalGravityStage());
        }
    }
}
