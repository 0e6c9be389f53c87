/*
 * Top customization reward whose subtype string is the name of its serialized top type.
 */
using UnityEngine;

public class SpaceshipTopCustomization : SpaceshipCustomization {
	[SerializeField]
	SpaceshipTopType _topType;
	public SpaceshipTopType topType
	{
		get{ return _topType; }
		private set{ _topType = value; }
	}
	
	public override string GetRewardSubtypeString ()
	{
		return topType.ToString();
	}
}
