using UnityEngine;

/// <summary>
/// The debug console; debugging is on while it exists.
/// </summary>
public class ObbetorDebugConsole : MonoBehaviour {
	public static ObbetorDebugConsole instance { get; private set; }

	void Awake(){
		instance = this;
	}

	void OnDestroy(){
		if (instance == this) {
			instance = null;
		}
	}
}
