/*
 * Added to a plant model at runtime; the hub ship's first touch reports the hit to its spawner,
 * shrinks the plant and disables the collider against repeat hits.
 */
using UnityEngine;

public class BlackholePlant : MonoBehaviour {
	Collider2D myCollider;
	BlackholePlantSpawner mySpawner;

	public void Setup(BlackholePlantSpawner spawner){
		mySpawner = spawner;
		myCollider = GetComponent<Collider2D>();
	}

	public void OnCollisionEnter2D(Collision2D col){
		if(col.gameObject == HubShipManager.GetInstance().gameObject){
			mySpawner.PlantHit();
			LeanTween.scale(gameObject,Vector3.zero,0.5f);
			DisableCollider();
		}
	}

	void DisableCollider(){
		myCollider.enabled = false;
	}
}
