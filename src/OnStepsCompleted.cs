/// <summary>
/// Callback type with no arguments and no result, invoked when steps complete.
/// </summary>
public delegate void OnStepsCompleted();
