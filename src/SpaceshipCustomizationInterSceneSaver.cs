     using UnityEngine;
using System;

/// <summary>
/// Carries a ship's customization across scene loads through static fields.
/// </summary>
public class SpaceshipCustomizationInterSceneSaver {

	public static Action OnCustomizationSet = null;
	/// <summary>
	/// save the specified aSpaceship (this will save the top,particles,head,pattern currently on the spacehsip).
	/// </summary>
	/// <param name="aSpaceship">A spaceship.</param>
	public static void SaveSpaceshipCustomization(Spaceship aSpaceship)
	{
		// The top and particle are copied, while the pattern and head are kept as references.
		SaveSpaceshipTop(aSpaceship);
		SaveSpaceshipParticle(aSpaceship);
		pattern = aSpaceship.GetSpaceshipPattern();
		headTexture = aSpaceship.GetSpaceshipHead();
		// Marks that a saved set is waiting to be applied once.
		assetToload = true;
	}
	/// <summary>
	/// Sets the spaceship customization to all the item that have been saved ; typically , play save spaceship with your current customization
	/// and load them on the new scene. if there is not customization , nothing happens to the spaceship. if its not same dimension,
	/// the default one will be loaded (for an example if you save a particle that can only be use on a dimension 2 spaceship, calling this 
	/// function on a dimension 1 spaceship will destroy instead of setting the saved particle ;
	/// </summary>
	/// <param name="aSpaceship">A spaceship.</param>
	public static void SetSpaceshipCustomizationTo(Spaceship aSpaceship)
	{
		if (assetToload) {
						aSpaceship.ChangeHead (headTexture);
						aSpaceship.ChangePattern (pattern);
						aSpaceship.ChangeTop (spaceshipTop);
						aSpaceship.ChangeParticle (spaceshipParticle);
						if(OnCustomizationSet != null)
							OnCustomizationSet.Invoke();
						// Cleared after applying, so a later call does nothing until the next
						// save.
						assetToload = false;
				}
	}

	static void SaveSpaceshipTop(Spaceship aSpaceship)
	{

		if(spaceshipTop != null)
		{
			// Destroys the previous copy so that only one persists across scenes.
			UnityEngine.Object.Destroy(spaceshipTop.gameObject);
		}

		GameObject aTop = (GameObject) GameObject.Instantiate (aSpaceship.GetSpaceshipTop ().gameObject);
		// The copy is detached and disabled; DontDestroyOnLoad only keeps root objects alive.
		aTop.transform.parent = null;
		aTop.SetActive (false);
		UnityEngine.Object.DontDestroyOnLoad (aTop);
		spaceshipTop = aTop.GetComponent<SpaceshipTop>();
	}
	static void SaveSpaceshipParticle(Spaceship aSpaceship)
	{
		if(spaceshipParticle != null)
		{
			UnityEngine.Object.Destroy(spaceshipParticle.gameObject);
		}
		GameObject aParticle = (GameObject) GameObject.Instantiate (aSpaceship.GetSpaceshipParticle().gameObject);
		aParticle.transform.parent = null;
		aParticle.SetActive (false);
		UnityEngine.Object.DontDestroyOnLoad (aParticle);
		spaceshipParticle = aParticle.GetComponent<SpaceshipParticle>();
	}
	static bool assetToload = false;
	static SpaceshipTop spaceshipTop;
	static Pattern pattern;
	static HeadTexture headTexture;
	static SpaceshipParticle spaceshipParticle;
}
