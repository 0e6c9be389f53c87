using UnityEngine;

/// <summary>
/// The ship leaving the maze planet at the end of the minigame; then the Hub loads.
/// </summary>
public class MazeWayOut : MonoBehaviour {
	[SerializeField]
	private Animation wayOutAnimation;
	[SerializeField]
	private string wayOutClip = "MoveOutOfThePlanet";

	public void MoveOutOfThePlanet() {
		wayOutAnimation.Play(wayOutClip);
		Invoke("GoBackToTheHub", wayOutAnimation[wayOutClip].clip.length);
	}

	void GoBackToTheHub() {
		SpaceLoader.LoadScene(SceneType.Hub);
	}
}
