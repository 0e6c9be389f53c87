/// <summary>
/// A touch as the maze's input detectors hand it to their listeners.
/// </summary>
public class MazeUnityInputDetectorTouch : UnityInputDetectorTouch {
}
