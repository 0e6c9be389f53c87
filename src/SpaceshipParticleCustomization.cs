/*
 * Particle customization reward; its reward subtype string is the name of its serialized particle
 * type.
 */
using UnityEngine;

public class SpaceshipParticleCustomization : SpaceshipCustomization {
	[SerializeField]
	SpaceshipParticleType _particleType;
	public SpaceshipParticleType particleType
	{
		get{ return _particleType; }
		private set{ _particleType = value; }
	}
	
	public override string GetRewardSubtypeString ()
	{
		return particleType.ToString();
	}
}
