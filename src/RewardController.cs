using UnityEngine;

/// <summary>
/// Declared by MazeMinigameManager, which does not use it yet.
/// </summary>
public class RewardController : MonoBehaviour {
}
