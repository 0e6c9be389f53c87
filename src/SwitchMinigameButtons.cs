/*
 * Debug GUI with a toggle button that shows or hides a list of buttons, one for each SceneType
 * value. Clicking one loads that scene through SpaceLoader.
 */
using UnityEngine;

public class SwitchMinigameButtons : MonoBehaviour {
	private bool showButtons;
    [SerializeField]
    private bool allowedOnlyInTestMode = true;

    private void Start() {
        // When the flag is set and test mode is off, only this component is destroyed, so the
        // buttons never draw.
        if (allowedOnlyInTestMode && !LorleMex.CsTestModeManager.GetInstance().IsTestModeEnabled()) {
            Destroy(this);
        }
    }




    void OnGUI()
	{
		float topPosition = 0;
		float buttonWidth = 120;
		float buttonHeights = 45;
		float spaceBetweenElements = 20;

		if (GUI.Button (new Rect (400, topPosition, buttonWidth, buttonHeights), showButtons ? "Hide buttons" : "Show buttons"))
			showButtons = !showButtons;

		topPosition += buttonHeights + spaceBetweenElements;

		if (showButtons) 
		{
			System.Array enumerators = System.Enum.GetValues(typeof(SceneType));
			

			foreach (SceneType enumerator in enumerators) {
				string enumName = enumerator.ToString(); 

				if (GUI.Button(new Rect (200, topPosition, buttonWidth, buttonHeights), enumName)) {
					SpaceLoader.LoadScene (enumerator);
					// Stops laying out buttons for this GUI pass once a scene load has been
					// requested.
					break;
				}

				topPosition += buttonHeights + spaceBetweenElements;
			}
		}
	}
}
