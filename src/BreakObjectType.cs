/******************************************************************************
* Filename :    BreakObjectType.cs
* Description : Defines the different types of objects that can be destroyed
******************************************************************************/

public enum BreakObjectType
{
	/// <summary>
	/// int === 0
	/// </summary>
	Pyramid,
	/// <summary>
	/// int === 1
	/// </summary>
	Flowers,
}
