/*
 * Maps spaceship head types to textures through an inspector-filled array and looks them up by a
 * linear scan.
 */
using UnityEngine;
using System;

[System.Serializable]
public class HeadTexture
{
	public SpaceshipHeadType type;
	public Texture2D texture;
}

public class HeadCustomizationHolder : MonoBehaviour {

	[SerializeField]
	HeadTexture[] headTextures;

	public HeadTexture GetHeadTexture (SpaceshipHeadType type)
	{
		HeadTexture returnHeadTexture = null;
		foreach (HeadTexture headTexture in headTextures) {
			if(headTexture.type == type)
			{
				returnHeadTexture = headTexture;
				break;
			}
		}
		// Null when no entry matches; with duplicate types, the first one wins.
		return returnHeadTexture;
	}
}
