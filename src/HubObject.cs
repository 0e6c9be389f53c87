using UnityEngine;

/// <summary>
/// Base of everything placed on the hub's tiles. A tile switches its objects on and off by
/// distance from the ship, and tells them when it has been moved across the grid.
/// </summary>
public class HubObject : MonoBehaviour {
	[SerializeField]
	private HubObjectType objectType;

	private Transform myTransform;
	private Vector3 startPosition;

	/// <summary>
	/// Looked up on first use, so it is ready even before this object's Awake.
	/// </summary>
	public Transform MyTransform {
		get {
			if (myTransform == null) {
				myTransform = GetComponent<Transform>();
			}
			return myTransform;
		}
	}

	public bool IsActive {
		get { return gameObject.activeSelf; }
	}

	protected void Awake() {
		startPosition = MyTransform.position;
	}

	public virtual void ActivateObject() {
		gameObject.SetActive(true);
	}

	public virtual void DeactivateObject() {
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Its tile was moved to the other side of the grid: the object starts again from where it is now.
	/// </summary>
	public virtual void ObjectCoppied() {
		startPosition = MyTransform.position;
	}

	/// <summary>
	/// World position at Awake, or where the last tile move left it.
	/// </summary>
	public Vector3 GetStartPosition() {
		return startPosition;
	}

	public HubObjectType GetObjectType() {
		return objectType;
	}
}
