/// <summary>
/// A touch as the 2D input detectors hand it to their listeners.
/// </summary>
public class UnityInputDetectorTouch2D : UnityInputDetectorTouch {
}
