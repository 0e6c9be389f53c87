using UnityEngine;

/// <summary>
/// One touch (or the mouse, as finger 0) as the input detectors hand it to their listeners.
/// </summary>
public class UnityInputDetectorTouch {
	public int fingerId;
	/// <summary>Screen position.</summary>
	public Vector2 position;
	public TouchPhase phase;
	/// <summary>The detector that raised OnTouch with it.</summary>
	public UnityInputDetectorBehaviour detector;
}
