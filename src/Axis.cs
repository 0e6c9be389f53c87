/******************************************************************************
* Filename :    Axis.cs
* Description : Defines the axis of an asteroid field for the asteroid belt generator in AstroVerse
******************************************************************************/

public enum Axis
{
	/// <summary>
	/// int === 0
	/// </summary>
	x,
	/// <summary>
	/// int === 1
	/// </summary>
	y,
	/// <summary>
	/// int === 2
	/// </summary>
	z,
}
