using UnityEngine;

public class LightManager : MonoBehaviour {

	[SerializeField]
	private Material fireMaterial;
	[SerializeField]
	private float changeSpeed;
	public Color red,blue,green;
	private Color targetColor;
	private Color currentColor;
	private Color transferColor;



	void Start () {
		fireMaterial.SetColor("_Color", red);
		currentColor = red;
		targetColor = red;
		transferColor = currentColor;
	}
	
	/// <summary>
	/// The colour only moves while transferColor differs from targetColor, and each frame moves a
	/// fixed step of (target - start) * changeSpeed / 2 per channel toward it, stopping on it.
	/// </summary>
	void LateUpdate () {
		if (transferColor != targetColor) {
			transferColor.r = Mathf.MoveTowards(transferColor.r, targetColor.r, Mathf.Abs(targetColor.r-currentColor.r)*changeSpeed/2);
			transferColor.g = Mathf.MoveTowards(transferColor.g, targetColor.g, Mathf.Abs(targetColor.g-currentColor.g)*changeSpeed/2);
			transferColor.b = Mathf.MoveTowards(transferColor.b, targetColor.b, Mathf.Abs(targetColor.b-currentColor.b)*changeSpeed/2);
			fireMaterial.SetColor("_Color", transferColor);
		}
		else{
			// The start colour is taken from the target once the transition has landed on it.
			currentColor = targetColor;
		}

	}


	/// <summary>
	/// Ids match Nozzle.colorType: 1 gives red, 3 gives blue, and any other value, including 2,
	/// gives green.
	/// </summary>
	public void ChangeTargetColor(int colorId){

		if (colorId == 1) {
						targetColor = red;
				}
		else if (colorId == 3){
					targetColor = blue;
				}
		else{
					targetColor = green;
				}

	}
		

}
