namespace LorleMex {
	/// <summary>
	/// Whether the build runs in test mode, which shows the developers' shortcuts. Off unless the
	/// host switches it on.
	/// </summary>
	public class CsTestModeManager {
		static CsTestModeManager instance;

		bool testModeEnabled = false;

		public static CsTestModeManager GetInstance(){
			if (instance == null) {
				instance = new CsTestModeManager();
			}
			return instance;
		}

		public void EnableTestMode(){
			testModeEnabled = true;
		}

		public bool IsTestModeEnabled(){
			return testModeEnabled;
		}
	}
}
