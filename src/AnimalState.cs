/// <summary>
/// A state of an animal; this base is the animal standing on the ground, falling when gravity is on.
/// </summary>
public class AnimalState {
    public virtual StateEnum Name
    {
        get { return StateEnum.OnGround; }
    }

    public virtual void Enter(Animal animal)
    {
        animal.SetIsKinematic(false);
    }

    public virtual void Exit(Animal animal)
    {
    }
}
