/******************************************************************************
* Filename :    ActivityEnum.cs
* Description : Defines the different type of activities the baby animal can do in the game UXP4
******************************************************************************/
/// <summary>
/// The known types of activities that the baby animals can do
/// </summary>
public enum ActivityEnum
{
	/// <summary>
	/// int === 0
	/// </summary>
	None,
	/// <summary>
	/// int === 1
	/// </summary>
	Default,
	/// <summary>
	/// int === 2
	/// </summary>
	Sit,
	/// <summary>
	/// int === 3
	/// </summary>
	InSleepingBag,
	/// <summary>
	/// int === 4
	/// </summary>
	Ball,
	/// <summary>
	/// int === 5
	/// </summary>
	OnGround,
	/// <summary>
	/// int === 6
	/// </summary>
	OnDrag,
	/// <summary>
	/// int === 7
	/// </summary>
	Drink,
	/// <summary>
	/// int === 8
	/// </summary>
	Shelf,
}
