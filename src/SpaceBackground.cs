/*
 * Drives background parallax in two ways: Move passes a scroll amount to the planet spawner, every
 * star layer and the shooting star, while Update shifts each background texture by the ship's
 * frame-to-frame movement times that layer's speed.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpaceBackground : MonoBehaviour {

	[Header("Control using the Move() function!")]
	[SerializeField]
	Camera camera;
	[SerializeField]
	EdgeObjectSpawner bgPlanets;
	[SerializeField]
	StarScroll[] starScrolls;
	[SerializeField]
	ShootingStar shootingStar;
	[SerializeField]
	Rigidbody2D ship;

	Vector2 currentPosition;
	Vector2 previousPosition;
	[SerializeField]
	List <float> speed = new List<float>();
	[SerializeField]
	List <Renderer> backgrounds = new List<Renderer>();

	void OnValidate(){
		if (backgrounds.Count > 0) {
						// Pads speed with zeros so every background has an entry, because Update
						// reads speed at each background's index.
						while (speed.Count < backgrounds.Count) {
								speed.Add (0f);		
						}
				}
	}
	
	public void Move (Vector2 amount)
	{
		bgPlanets.Move (amount);

		for (int i=0; i<starScrolls.Length; i++) {
			starScrolls [i].Move (amount);
		}
		
		shootingStar.Move (amount);
	}

	void Update(){
				
		if (ship != null) {
			currentPosition = ship.position;
				
			for ( int i = 0; i < backgrounds.Count ; i++ ){
					backgrounds[i].material.mainTextureOffset += (currentPosition - previousPosition) * speed[i];	
			}
			previousPosition = currentPosition;
		}

	} 
}
