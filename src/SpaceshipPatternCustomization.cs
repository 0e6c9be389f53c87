/*
 * Pattern customization reward; its reward subtype string is the name of its serialized pattern
 * type.
 */
using UnityEngine;

public class SpaceshipPatternCustomization : SpaceshipCustomization {
	[SerializeField]
	SpaceshipPatternType _patternType;
	public SpaceshipPatternType patternType
	{
		get{ return _patternType; }
		private set{ _patternType = value; }
	}
	
	public override string GetRewardSubtypeString ()
	{
		return patternType.ToString();
	}
}
