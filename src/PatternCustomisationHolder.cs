/*
 * Inspector-filled table pairing spaceship pattern types with textures, searched linearly by type.
 */
using UnityEngine;

[System.Serializable]
public class Pattern 
{
	public SpaceshipPatternType type;
	public Texture2D texture;
}

public class PatternCustomizationHolder : MonoBehaviour {
	
	[SerializeField]
	Pattern[] patterns;
	
	public Pattern GetPattern(SpaceshipPatternType type)
	{
		Pattern patternToReturn = null;
		
		foreach (Pattern pattern in patterns) {
			if(pattern.type == type)
			{
				patternToReturn = pattern;
				break;
			}
		}
		// Returns the first matching entry, or null if none matches.
		return patternToReturn;
	}
}
