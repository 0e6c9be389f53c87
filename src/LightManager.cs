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
	/// The colour only moves while transferColor differs from targetColor, and each frame adds a
	/// fixed step of (target - start) * changeSpeed / 2 per channel.
	/// </summary>
	void LateUpdate () {
		if (transferColor != targetColor) {
			transferColor.r = transferColor.r + (targetColor.r-currentColor.r)*changeSpeed/2;
			transferColor.g = transferColor.g+ (targetColor.g-currentColor.g)*changeSpeed/2;
			transferColor.b = transferColor.b+ (targetColor.b-currentColor.b)*changeSpeed/2;
			fireMaterial.SetColor("_Color", transferColor);
		}
		else{
			// The start colour is taken from the target only when the transition has landed
			// exactly on it.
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
