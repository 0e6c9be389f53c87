/******************************************************************************
* Filename :    SizeOfTheAsteroid.cs
* Description : Defines the asteroid size used in Astroverse in the asteroid generator
******************************************************************************/

public enum SizeOfTheAsteroid
{
	/// <summary>
	/// int === 0
	/// </summary>
	Big,
	/// <summary>
	/// int === 1
	/// </summary>
	Medium,
	/// <summary>
	/// int === 2
	/// </summary>
	Small
}
