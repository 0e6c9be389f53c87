using UnityEngine;

/// <summary>
/// A place on the shelves; in use while the collectable first put there still stands on it.
/// </summary>
public class Shelf : MonoBehaviour {
	public bool inUse;
}
