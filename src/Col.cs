/******************************************************************************
* Filename :    Col.cs
* Description : Defines a type of color in Astroverse for the asteroid belt generator
******************************************************************************/

public enum Col
{
	/// <summary>
	/// int === 0
	/// </summary>
	red,
	/// <summary>
	/// int === 1
	/// </summary>
	green,
	/// <summary>
	/// int === 2
	/// </summary>
	blue
}
