/*
 * Drives a UI element through a Drag component on the same object, forwarding drag start and end
 * to subscribers and summing the distance moved in each drag. Initialize hooks the handlers once
 * and may be called before Awake. Activate and Deactivate then switch the collider and the Drag
 * together.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDraggableImage : UIElement
{
    public delegate void DraggableImageEvent(UIDraggableImage draggableImage);
    public DraggableImageEvent OnDragStart;
    public DraggableImageEvent OnDragEnd;
	
	public List<Collider> triggeringColliders;
	
    protected LayerMask raycastBitmask;
	
	private Drag drag;
	private Vector3 lastDragPosition = Vector3.zero;
	public float dragDistance
	{
		get;
		private set;
	}
	private Collider draggableCollider;

	/// <summary>
	/// Guards Initialize so that an early call followed by Awake does not hook the Drag handlers
	/// twice.
	/// </summary>
	private bool initialize = false;

	protected override void Awake()
	{
		Initialize ();	
	}

	public void Initialize()
	{
		if (!initialize) 
		{
			base.Awake ();
			drag = GetComponent<Drag> ();
			drag.OnDragStart += new Drag.DragHandler (HandleOnDragStart);
			drag.OnDrag += new Drag.DragHandler (HandleOnDrag);
			drag.OnDragEnd += new Drag.DragHandler (HandleOnDragEnd);
			draggableCollider = GetComponent<Collider> ();
			initialize = true;
			if (triggeringColliders != null && triggeringColliders.Count>0) 
			{
				// The mask covers the layers of all triggering colliders.
				SetTriggerColliders (triggeringColliders);
			}
		}
	}

	private void HandleOnDragStart(Drag drag)
	{
		// Resets the total so that dragDistance covers only the current drag. The start position
		// is the baseline for the first step.
		dragDistance = 0f;
		lastDragPosition = drag.transform.position;
		OnImageDragStart();
	}
	
	private void HandleOnDrag(Drag drag)
	{
		// Adds the step lengths: steps of 1 and 2 units add 3.
		dragDistance += Vector3.Distance(drag.transform.position, lastDragPosition);
		lastDragPosition = drag.transform.position;
	}
	private void HandleOnDragEnd(Drag drag)
	{
		OnImageDragEnd();
	}

	public override void Activate()
	{
		base.Activate ();
		// Relies on Initialize having run, since the collider and the Drag are fetched there.
		draggableCollider.enabled = true;
		drag.enabled = true;
	}

	public override void Deactivate()
	{
		base.Deactivate ();
		draggableCollider.enabled = false;
		drag.enabled = false;
	}

	public void SetDragCollider(Collider aCollider)
	{
		// Replaces any earlier list, leaving this collider as the only entry.
		drag.colliders = new List<Collider> ();
		drag.colliders.Add (aCollider);
	}

	public void SetTriggerColliders(List<Collider> collidersList)
	{ 
		triggeringColliders = collidersList;
		// Rebuilt from zero so that layers of earlier colliders drop out. For example, colliders
		// on layers 3 and 5 set bits 3 and 5.
		raycastBitmask = 0;
		foreach (Collider c in triggeringColliders) 
		{
			raycastBitmask |= LayerMask.GetMask (LayerMask.LayerToName (c.gameObject.layer));
		}
	}

	public void RemoveCollider(Collider aCollider)
	{
		drag.colliders.Remove (aCollider);
	}

	protected virtual void OnImageDragEnd()
	{
		if(OnDragEnd != null)
		{
			OnDragEnd(this);
		}
	}
	
	protected virtual void OnImageDragStart()
	{
		if(OnDragStart != null)
		{
			OnDragStart(this);
		}
	}
}
