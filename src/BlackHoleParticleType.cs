/******************************************************************************
* Filename :    BlackHoleParticleType.cs
* Description : Defines the different types of particle effects for the BlackHole game
******************************************************************************/

public enum BlackHoleParticleType
{
	/// <summary>
	/// Fifteen values from Cactus at 0 to Bubble at 14; inserting earlier shifts later numbers.
	/// </summary>
	Cactus,
	Clock,
	Cookie,
	Crystal,
	DiscoBall,
	Elephant,
	FakeTeeth,
	Flower,
	House,
	Magnet,
	Pandastone,
	PurpleStone,
	Star,
	Tree,
	Bubble,
}
