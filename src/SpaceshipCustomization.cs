/*
 * Base reward for spaceship customization items, holding a serialized customization type that is
 * hidden from the inspector.
 */
using UnityEngine;

public class SpaceshipCustomization : Reward {
	[HideInInspector]
	[SerializeField]
	SpaceshipCustomizationType _spaceshipCustomizationType;
	public SpaceshipCustomizationType spaceshipCustomizationType
	{
		get{ return _spaceshipCustomizationType; }
		private set{ _spaceshipCustomizationType = value; }
	}
}
