/*
 * Serializable bundle of the four spaceship choices (top, pattern, particle, head), filled through
 * the constructor; CustomizationSaverLoader saves and rebuilds it field by field.
 */
using UnityEngine;

[System.Serializable]
public class CustomizationSet 
{
	public SpaceshipTopType spaceshipTopType;
	public SpaceshipPatternType spaceshipPatternType;
	public SpaceshipParticleType spaceshipParticleType;
	public SpaceshipHeadType spaceshipHeadType;

	public CustomizationSet (SpaceshipTopType spaceshipTopType,
	                         SpaceshipPatternType spaceshipPatternType,
	                         SpaceshipParticleType spaceshipParticleType,
	                         SpaceshipHeadType spaceshipHeadType)
	{
		this.spaceshipTopType = spaceshipTopType;
		this.spaceshipPatternType = spaceshipPatternType;
		this.spaceshipParticleType = spaceshipParticleType;
		this.spaceshipHeadType = spaceshipHeadType;
	}
	public override string ToString ()
	{
		// Debug text only: no separator follows each value, so the output runs together and is not
		// meant to be parsed back.
		return "spaceshipTopType = " + spaceshipTopType + "spaceshipPatternType = " + spaceshipPatternType +
			"spaceshipParticleType = " + spaceshipParticleType + "spaceshipHeadType = " + spaceshipHeadType;
	}
}
