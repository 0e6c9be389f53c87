using UnityEngine;

/// <summary>
/// Turns a plant into a collected reward when its particle manager reports a crash with the
/// spaceship.
/// </summary>
public class PlantCollector : MonoBehaviour {

	Plant plant;
	BlackholeParticleManager particle;

	// Use this for initialization
	void  Start () {
	plant = gameObject.GetComponent<Plant>();
		// Picks the model in Start, after Plant.Awake has hidden every model, and before any crash
		// can be reported.
		plant.SetModel(Mathf2.BetterRandomInt(0, plant.Models.Length-1));
		particle = GetComponent<BlackholeParticleManager>();
		particle.OnCrashedWithSpaceShip += OnCrashedWithSpaceShip;
	}

	void OnCrashedWithSpaceShip ()
	{
		Collect ();
		// Unsubscribing after the first crash means the reward is saved only once.
		particle.OnCrashedWithSpaceShip -= OnCrashedWithSpaceShip;
	}
	
	void Collect () {
	    EdgeObjectSpawner.instance.PlantCollected(GetComponent<BlackholeParticleManager>());
        // Physics is disabled before the plant is reparented to the UI, so it no longer collides
        // or falls.
        collider2D.enabled = false; 
        rigidbody2D.isKinematic = true;
		transform.parent = InGameUI.inGameUI.transform;
		(InGameUI.inGameUI as InGameUISpace).ShowCollectHide(plant);
		RewardLoaderSaver.GetInstance().SaveReward(plant , RewardCollectStatus.FirstTimeInBag);
	}
}
