/// <summary>
/// The animal floating while the room's gravity is off.
/// </summary>
public class AnimalGravityStage : AnimalState {
    public override StateEnum Name
    {
        get { return StateEnum.FloatingState; }
    }
}
