/*
 * Lets the player drag a repair tool out of its box and drop it on a broken part. Start records
 * the box parent and local pose, and DragStart frees the rigidbody and unparents the tool. DragEnd
 * raycasts under the pointer, tries to fix a front-facing BrokenPart and notifies listeners.
 * ToolBox listens to the drag events and calls DisplayInBox and HideInBox.
 */
using UnityEngine;

public class Tool : MonoBehaviour {
	public delegate void FixEventHandler(bool isFixed);
	public event FixEventHandler OnBorokenPartFixed; 

	public delegate void ToolDragHandler(Tool tool);
	public event ToolDragHandler ToolDragEnd; 
	public event ToolDragHandler ToolDragStart; 

	public float maxVelocity;
	public float maxAngularVelocity;
	public BrokenPart brokenPart;
	Drag drag;
	Rigidbody toolRigidbody;
	Transform toolTransform;
	Transform boxTransform;
	Vector3 positionInBox;
	Quaternion rotationInBox;
	Vector3 scaleInBox;
	bool needToUse;
	bool isOutBoxAndFree;
	bool isDragging;
	Collider[] colliders;
	[SerializeField]
	GameObject model;

	// Use this for initialization
	void Start ()
	{
		drag = GetComponent<Drag>();
		drag.OnDragStart += DragStart;
		drag.OnDragEnd += DragEnd; 
		toolRigidbody = GetComponent<Rigidbody>();
		toolTransform = GetComponent<Transform>();
		boxTransform = toolTransform.parent;
		// The pose relative to the box is captured before any drag unparents the tool, so
		// PutToolBackIntoBox can restore it exactly.
		positionInBox = toolTransform.localPosition;
		rotationInBox = toolTransform.localRotation;
		scaleInBox = toolTransform.localScale;

		colliders = toolTransform.GetComponentsInChildren<Collider>();
	}

	void OnDestroy ()
	{
		drag.OnDragStart -= DragStart;
		drag.OnDragEnd -= DragEnd; 
	}

	void DragStart (Drag drag)
	{
		EvsaTecHelper.PlayOneShot("event:/SFX/ufo/ufoRepairToolSelect");

		if(ToolDragStart != null)
		{
			ToolDragStart(this);
		}

		model.collider.enabled = true;

		isDragging = true;
		toolRigidbody.isKinematic = false;

		// Child colliders become solid while the tool is out, and PutToolBackIntoBox turns them
		// back into triggers.
		SetIsTrigger(false);
		toolTransform.localRotation = rotationInBox;
		toolTransform.parent = null;

		// Rotation is frozen only during the drag. DragEnd swaps this for a Z-position freeze, so
		// the dropped tool can spin but stays in its plane.
		toolRigidbody.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		isOutBoxAndFree = false;
	}

	void DragEnd (Drag drag)
	{
		isDragging = false;
		toolRigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
	
		// DragStart always clears isKinematic and only PutToolBackIntoBox sets it again, so a
		// dragged tool is marked loose here.
		if(toolRigidbody.isKinematic == false)
		{
			isOutBoxAndFree = true;
		}

		DoRayCast();
		
		if(ToolDragEnd != null)
		{
			ToolDragEnd(this);
		}
	}

	void Update ()
	{
		if(isOutBoxAndFree && !isDragging)
		{
			// A loose tool slower than half of maxVelocity speeds up 15% per frame. With
			// maxVelocity 2, a speed of 0.5 becomes 0.575. A tool at rest gets a small random push
			// instead, since scaling zero stays zero.
			if(toolRigidbody.velocity.magnitude < maxVelocity/2)
			{
				toolRigidbody.velocity *= 1.15f;
				if(toolRigidbody.velocity.magnitude == 0)
				{
					toolRigidbody.AddForce(new Vector3(Random.Range(-0.2f,0.2f) , Random.Range(-0.2f,0.2f) , 0));
				}
			}
		}
	}

	void RandomizeVelocity ()
	{
		toolRigidbody.AddTorque(Random.Range(-maxAngularVelocity,maxAngularVelocity), Random.Range(-maxAngularVelocity,maxAngularVelocity) , 0f);
	}

	void DoRayCast ()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		RaycastHit[] hits = Physics.RaycastAll(ray);

		for(int i = 0 ; i < hits.Length ; i++)
		{
			BrokenPart brokenPart = hits[i].collider.GetComponent<BrokenPart>();
			ToolBox toolBox = hits[i].collider.GetComponent<ToolBox>();

			// RaycastAll returns hits in no guaranteed distance order, so the first matching hit
			// is not necessarily the nearest.
			if((brokenPart != null) && (brokenPart.GetIsOnFront()))
			{
				// A wrong tool still calls Fix(false), but only the matching fixTool raises
				// OnBorokenPartFixed.
				if(brokenPart.fixTool == this)
				{
					
					brokenPart.Fix(true);

					if(OnBorokenPartFixed != null)
					{
						OnBorokenPartFixed(true);
					}
				}
				else
				{
					brokenPart.Fix(false);
				}

				// Only the first broken part on the front is examined.
				break;
			}
		}
	}

	void PutToolBackIntoBox ()
	{
		isOutBoxAndFree = false;
		model.collider.enabled = false;
		toolRigidbody.constraints = RigidbodyConstraints.None;
		toolTransform.parent = boxTransform;
		toolTransform.localPosition = positionInBox;
		toolTransform.localRotation = rotationInBox;
		toolTransform.localScale = scaleInBox;
		toolRigidbody.isKinematic = true;
		SetIsTrigger(true);
	}

	void SetIsTrigger (bool flag)
	{
		for(int i = 0 ; i < colliders.Length ; i++)
		{
			// The tool's own collider keeps its setting; only the other colliders in its hierarchy
			// are switched.
			if(colliders[i] != collider)
			{
				colliders[i].isTrigger = flag;
			}
		}
	}

	public void SetToolNeedToUse ()
	{
		needToUse = true;
	}

	public bool GetToolNeedToUse ()
	{
		return needToUse;
	}

	public void PlayIdleAnimation ()
	{
		animation.Play();
	}

	public bool GetIsOutOfBox ()
	{
		return isOutBoxAndFree;
	}

	public void DisplayInBox ()
	{
		LeanTween.cancel(model.gameObject);
		// The model pops from zero to full scale over 1.5 s, and its collider is enabled only when
		// the tween completes, through EnableCollider.
		model.GetComponent<Transform>().localScale = Vector3.zero;
		LeanTweenParams tweenParams = new LeanTweenParams();
		tweenParams.easeType = LeanTweenType.easeOutElastic;
		tweenParams.onComplete = "EnableCollider";
		tweenParams.onCompleteTarget = gameObject;
		LeanTween.scale(model, Vector3.one, 1.5f, tweenParams.ToHash());
	}

	void EnableCollider ()
	{
		collider.enabled = true;
	}

	public void ScaleToCatchAttention()
	{
		LeanTweenParams tweenParams = new LeanTweenParams();
		tweenParams.easeType = LeanTweenType.easeOutElastic;
		LeanTween.scale(model, Vector3.one, 1, tweenParams.ToHash());
	}

	public void HideInBox ()
	{
		collider.enabled = false;
		LeanTween.cancel(model);
		model.GetComponent<Transform>().localScale = Vector3.zero;
	}

	public bool GetIsDragging ()
	{
		return isDragging;
	}
}
