/// <summary>
/// Declared by CustomizationPanel, which does not use it yet.
/// </summary>
public class StopWatch {
}
