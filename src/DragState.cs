/// <summary>
/// The animal held by the player's finger: it follows the finger, not physics.
/// </summary>
public class DragState : AnimalState {
    public override StateEnum Name
    {
        get { return StateEnum.DragState; }
    }

    public override void Enter(Animal animal)
    {
        animal.SetIsKinematic(true);
    }
}
