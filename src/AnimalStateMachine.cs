/// <summary>
/// Runs one AnimalState at a time for its animal; it starts on the ground.
/// </summary>
public class AnimalStateMachine {
    private Animal animal;
    private AnimalState currentState = new AnimalState();

    public AnimalStateMachine(Animal animal)
    {
        this.animal = animal;
    }

    public void StartState(AnimalState state)
    {
        currentState.Exit(animal);
        currentState = state;
        currentState.Enter(animal);
    }

    public StateEnum GetCurrentStateName()
    {
        return currentState.Name;
    }
}
