/*
 * Head customization reward whose subtype string is the name of its serialized head type.
 */
using UnityEngine;

public class SpaceshipHeadCustomization : SpaceshipCustomization {
	[SerializeField]
	SpaceshipHeadType _headType;
	public SpaceshipHeadType headType
	{
		get{ return _headType; }
		private set{ _headType = value; }
	}
	
	public override string GetRewardSubtypeString ()
	{
		return headType.ToString();
	}
}
