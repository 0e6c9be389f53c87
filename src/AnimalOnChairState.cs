using UnityEngine;

/// <summary>
/// The animal sitting on a chair, at the chair's place and facing its way.
/// </summary>
public class AnimalOnChairState : AnimalState {
    private Vector3 position;
    private Vector3 eulerAngles;

    public AnimalOnChairState(Vector3 position, Vector3 eulerAngles)
    {
        this.position = position;
        this.eulerAngles = eulerAngles;
    }

    public override StateEnum Name
    {
        get { return StateEnum.SittingState; }
    }

    public override void Enter(Animal animal)
    {
        animal.SetIsKinematic(true);
        animal.transform.position = position;
        animal.transform.eulerAngles = eulerAngles;
    }
}
