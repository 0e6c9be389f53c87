/*
 * Acts as the always-present activity that routes drags of animals and interactive objects and
 * pans the camera horizontally. When a dragged item is released over a raycast trigger, it starts
 * the trigger's activity. When an undragged animal touches a collider trigger, it does the same.
 * Init must run before Update, since it caches the camera position and subscribes to global touch
 * events and to every animal's and object's drag begin and end. Touch moves enable panning only
 * while nothing is dragged, and a touch release disables it. Update adds mouse X movement to
 * currentPosition, clamps it and eases the camera's local x toward it.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UnityInputDetectorBehaviour))]
public class DefaultActivity : Activity
{
	/// <summary>
	/// Assigned in Init, not Awake, so it stays null until Init has run.
	/// </summary>
	public static DefaultActivity instance;
	private Drag drag;
	private GravityManager gravityManager;
	
	private Animal animal;
	private Animal releaseAnimal;
	private InteractiveObject interactiveObject;
	
	[SerializeField]
	private Camera cameraToMove;
	[SerializeField]
	private Transform dragAreaInteractiveObject;
	[SerializeField]
	private List<ActivityRayCastTriggers> activityRayCastTriggers;
	[SerializeField]
	private List<ActivityCollidersTriggers> activityCollidersTriggers;
	private Vector3 animalOrgPos;

	private int fingerId = -1;
	private float currentPosition ;
	public float CurrentPosition { get { return currentPosition; } set { currentPosition = value; } }
	private Vector3 xdistance ;
	/// <summary>
	/// Tracks animals, while enableScreenMovment1 tracks interactive objects; both must be true for
	/// Update to pan.
	/// </summary>
	private bool enableScreenMovment;
	private bool enableScreenMovment1;
	
	private Vector3 curReleasePosition;
	public Vector3 ReleasePosition{ get { return curReleasePosition; } }
	
	
	
	[SerializeField]
	private float min = -15f;
	[SerializeField]
	private float max =-2f;
	[SerializeField]
	private float sensitivityCurrentPosition = -7.5f;
	[SerializeField]
	private float damping = 2.5f;

	
	
	
	public override void Init()
	{
		instance = this;
		// With the default bounds, Update's clamp pulls this 5 down to max, -2, on the first
		// frame.
		currentPosition = 5;
		damping = 1.3f;
        // Damping starts at 1.3 for a slow first ease and rises to 6 after 2.7 seconds; Invoke
        // finds ChangeDamping by its name string.
        Invoke("ChangeDamping", 2.7f);
		// Only x is changed per frame in Update; y and z keep the values captured here.
		xdistance = cameraToMove.transform.position;
		UnityInputDetectorBehaviour.OnTouchMoveAnywhere+=OnTouchAnywhere;
		UnityInputDetectorBehaviour.OnTouchReleaseAnywhere+= OnTouchReleaseAnywhere;
		
		type = ActivityEnum.Default;
		base.Init();
		gravityManager = RoomController.Instance.GravityController;
		
		foreach(Animal animal in RoomController.Instance.AnimalsManager.GetAllAnimals())
		{
			RoomController.Instance.IgnoreCollidersManager.IgnoreColliders(animal.collider);
			animal.AddDragEndEvent(OnReleaseAnimal);
			animal.AddDragBeginEvent(OnDragBegin);
			animalOrgPos =  animal.transform.position;
			
		}
		IntInteractiveObject();
		
		foreach (ActivityCollidersTriggers t in activityCollidersTriggers)
		{
			t.onTriggerEvent += OnAnimalCollideWithColliderTrigger;
		}
	}

    private void ChangeDamping()
    {
        damping = 6;
    }
	// On Destroy
	void OnDestroy() 
	{
		UnityInputDetectorBehaviour.OnTouchMoveAnywhere -= OnTouchAnywhere;
		UnityInputDetectorBehaviour.OnTouchReleaseAnywhere -= OnTouchReleaseAnywhere;		
	}
	
	public void IntInteractiveObject()
	{
		foreach(InteractiveObject obj in RoomController.Instance.InteractiveObjectManager.GetAllInteractiveObjects())
		{
			obj.AddDragEndEvent(OnReleaseAnimal);
			obj.AddDragBeginEvent(OnDragBegin);
		}			
	}

	public override bool StartActivity (Animal animal, ActivityTriggerData triggerData)
	{
		return false;
	}
	
	public override bool StartActivity (InteractiveObject interactiveObject, ActivityTriggerData triggerData)
	{
		return false;
	}

	public virtual bool IsInActivity()
	{
		return true;
	}

    #region Releasing animals / interactive objects
	private void OnAnimalCollideWithColliderTrigger(ActivityCollidersTriggers trigger)
	{

		// A dragged animal is skipped, so its start comes from the release path instead.
		animal = RoomController.Instance.AnimalsManager.GetAnimal(trigger.TriggerData.animalType);
				
		
		if(!animal.IsDragged)
		{
		
				RoomController.Instance.FindActivity(trigger.ActivityType).StartActivity(animal, trigger.TriggerData);
			
		}
	}

    public void OnDragBegin(Drag drag)
    {

        animal = drag.gameObject.GetComponent<Animal>();
        if (drag.gameObject.GetComponent<Animal>() != null)
        {
            animal.StateMachine.StartState(new DragState());
            // useScreenOffset is turned off when gravity is on and on when it is off.
            if (gravityManager.GravityIsOn == true)
            {
                drag.useScreenOffset = false;
            }
            else
            {
                drag.useScreenOffset = true;

            }
        }
        // Runs on every drag begin, for animals and objects alike, reapplying drag and mass for
        // the current gravity mode.
        ChangeGravity();

        if (drag.gameObject.GetComponent<InteractiveObject>() != null)
        {
            interactiveObject = drag.gameObject.GetComponent<InteractiveObject>();
            // The dragged object is freed and made dynamic; on release its constraints become
            // FreezePositionZ.
            interactiveObject.rigidbody.constraints = RigidbodyConstraints.None;
            interactiveObject.rigidbody.isKinematic = false;
        }
    }

    public void OnReleaseAnimal(Drag drag)
    {
        // Raw mouse position exposed through ReleasePosition; the triggers themselves test
        // drag.ReleasePosition.
        curReleasePosition = Input.mousePosition;
        interactiveObject = drag.gameObject.GetComponent<InteractiveObject>();
        if (interactiveObject != null)
        {
            interactiveObject.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
            // The first trigger whose raycast hits wins, and the break starts only one activity,
            // so list order sets priority.
            for (int i = 0; i < activityRayCastTriggers.Count; i++)
            {
                if (activityRayCastTriggers[i].RayCast(drag.ReleasePosition))
                {
                    RoomController.Instance.FindActivity(activityRayCastTriggers[i].ActivityType).StartActivity(interactiveObject, activityRayCastTriggers[i].TriggerData);
                    break;
                }
            }
        }
        ChangeGravity();
        animal = drag.gameObject.GetComponent<Animal>();
        if (animal != null)
        {
            for (int i = 0; i < activityRayCastTriggers.Count; i++)
            {
                if (activityRayCastTriggers[i].RayCast(drag.ReleasePosition))
                {
                    RoomController.Instance.FindActivity(activityRayCastTriggers[i].ActivityType).StartActivity(animal, activityRayCastTriggers[i].TriggerData);
                    break;
                }
            }
        }
    }
    #endregion

	private void ChangeGravity()
	{
		// Gravity off gives drag 1.5 and mass 50; gravity on gives drag 0.1 and mass 1 and
		// restores each object's rigidbody through OrignalRigidbody.
		if(gravityManager.GravityIsOn == false)
		{
			gravityManager.ChangeRigidbodyDragValue(1.5f);
			gravityManager.ChangeRigidbodyMassValue(50);
		}
		if(gravityManager.GravityIsOn == true)
		{
			gravityManager.ChangeRigidbodyDragValue(0.1f);
			gravityManager.ChangeRigidbodyMassValue(1);
			List<InteractiveObject> interactiveObjects = RoomController.Instance.InteractiveObjectManager.GetAllInteractiveObjects();
			foreach (InteractiveObject obj in interactiveObjects)
			{
				obj.OrignalRigidbody();
			}
		}
	}

    #region Moving camera on screen
	private void OnTouchAnywhere(UnityInputDetectorTouch touch)
	{
		// Example: animal A is not dragged and animal B is, so the flag is set true after A, then
		// false after B, and the loop breaks. With no animals, the flag keeps its previous value.
		foreach(Animal animal in RoomController.Instance.AnimalsManager.GetAllAnimals())
		{ 
			if(animal.IsDragged)
			{ 
				enableScreenMovment = false;
				break;
			}
				enableScreenMovment = true;
		}
		foreach(InteractiveObject interactiveObject in RoomController.Instance.InteractiveObjectManager.GetAllInteractiveObjects())
		{ 
			if(interactiveObject.IsDragged)
			{ 
				enableScreenMovment1 = false;
				break;
			}
				enableScreenMovment1 = true;
		}
	}
	
	private void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch)
	{
		// Both flags are cleared, so panning stops until the next touch move recomputes them.
		enableScreenMovment = false;
		enableScreenMovment1 = false;
	}
	
	private void Update()
	{
		if(enableScreenMovment == true && enableScreenMovment1 == true ) 
		{
			// With sensitivity -7.5, a Mouse X of +1 raises currentPosition by 7.5.
			currentPosition -= Input.GetAxis("Mouse X")* sensitivityCurrentPosition;
		}
		currentPosition = Mathf.Clamp(currentPosition , min , max);
		// At 60 fps with damping 6 the lerp factor is 0.1, so a camera at -10 with target -2 moves
		// to -9.2.
		xdistance.x = Mathf.Lerp(cameraToMove.transform.localPosition.x	, currentPosition,Time.deltaTime * damping);	
		cameraToMove.transform.localPosition = xdistance;
	}
    #endregion
}
