/// <summary>
/// The names of the animal states.
/// </summary>
public enum StateEnum
{
	OnGround,
	EatState,
	SittingState,
	InSleepingBagState,
	DragState,
	FloatingState
}
