using UnityEngine;

/// <summary>
/// The options that the parents' page saves; the game reads them from here.
/// </summary>
public class ParentPageOptionSaver {
	static ParentPageOptionSaver instance;

	public static ParentPageOptionSaver weakReferencesInstance {
		get {
			if (instance == null) {
				instance = new ParentPageOptionSaver();
			}
			return instance;
		}
	}

	/// <summary>
	/// The saved music setting; music is on until the parents' page turns it off.
	/// </summary>
	public bool musicEnabled {
		get { return PlayerPrefs.GetInt("musicEnabled", 1) == 1; }
	}
}
