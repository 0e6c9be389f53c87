/******************************************************************************
* Filename :    CollectableType.cs
* Description : Defines the different types of collectables in the game BigBang
******************************************************************************/

public enum CollectableType
{
	/// <summary>
	/// Same names as in InteractiveObjectType but different integer values; map by name.
	/// </summary>
	Ball,
	Balloon,
	Flower_vase,
	Pyramid,
	Trophy,
}
