/******************************************************************************
* Filename :    AnimalType.cs
* Description : Defines the different types of animal that can interact in the game UXP4
******************************************************************************/

public enum AnimalType
{
	/// <summary>
	/// Implicit values start at zero with Cow; reordering changes every stored number.
	/// </summary>
	Cow,
	Cat,
	Monkey,
	Dog,
	Panda,
}
