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
	private Vector3 startInTile;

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
		OnTransformParentChanged();
	}

	/// <summary>
	/// Keeps the start where it stands on its tile.
	/// </summary>
	void OnTransformParentChanged() {
		startInTile = MyTransform.parent == null ? startPosition : MyTransform.parent.InverseTransformPoint(startPosition);
	}

	public virtual void ActivateObject() {
		gameObject.SetActive(true);
	}

	public virtual void DeactivateObject() {
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Its tile was moved to the other side of the grid: the start moves with the tile.
	/// </summary>
	public virtual void ObjectCoppied() {
		startPosition = MyTransform.parent.TransformPoint(startInTile);
	}

	/// <summary>
	/// World position at Awake, moved with its tile.
	/// </summary>
	public Vector3 GetStartPosition() {
		return startPosition;
	}

	public HubObjectType GetObjectType() {
		return objectType;
	}
}
