using UnityEngine;

/// <summary>
/// A planet (or the broken UFO) in the hub: the ship touching it flies into its minigame.
/// </summary>
public class HubMinigameTrigger : HubObject {
	[SerializeField]
	private SceneType minigame;

	void OnTriggerEnter2D(Collider2D other) {
		HubShipManager ship = HubShipManager.GetInstance();
		if (ship != null && other == ship.GetTriggerCollider() && !Loader.IsLoading()) {
			ship.DisableMovement();
			SpaceLoader.LoadScene(minigame);
		}
	}
}
