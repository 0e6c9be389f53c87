/******************************************************************************
* Filename :    AnimalAttachPointType.cs
* Description : Defines the places where to a can attach stuff
******************************************************************************/

public enum AnimalAttachPointType
{
	/// <summary>
	/// Values are implicit integers by order; append new points to keep them stable.
	/// </summary>
	Master,
	Head,
	Body,
	LeftEye,
	RightEye,
	Mouth,
	HoldPoint,
	HatPoint,
}
