using UnityEngine;

/// <summary>
/// An element of the in-game UI, known by its elementID. Triggering it tells the in-game UI's
/// listeners; a deactivated element ignores taps.
/// </summary>
public class UIElement : MonoBehaviour {
	public string elementID;

	public bool isActivated { get; private set; }

	protected virtual void Awake(){
		isActivated = true;
	}

	/// <summary>
	/// Shows the element's renderers and colliders, leaving those of a nested element to it; the
	/// object stays active, so it keeps running.
	/// </summary>
	public virtual void Show(){
		SetVisible(true);
	}

	public virtual void Hide(){
		SetVisible(false);
	}

	void SetVisible(bool visible){
		foreach (Renderer elementRenderer in GetComponentsInChildren<Renderer>(true)) {
			if (Owns(elementRenderer)) elementRenderer.enabled = visible;
		}
		foreach (Collider elementCollider in GetComponentsInChildren<Collider>(true)) {
			if (Owns(elementCollider)) elementCollider.enabled = visible;
		}
	}

	bool Owns(Component part){
		for (Transform t = part.transform; t != transform; t = t.parent) {
			if (t.GetComponent<UIElement>() != null) return false;
		}
		return true;
	}

	public virtual void Activate(){
		isActivated = true;
	}

	public virtual void Deactivate(){
		isActivated = false;
	}

	public void Trigger(){
		if (InGameUI.inGameUI != null) {
			InGameUI.inGameUI.ElementTriggered(this);
		}
	}
}
