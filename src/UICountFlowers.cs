/*
 * Shows a count by shifting the main texture vertically by count/10, so a count of 3 gives an
 * offset of 0.3.
 */
using UnityEngine;

public class UICountFlowers : MonoBehaviour {

	public void SetCountFlowers(float count){
		Vector2 offset = new Vector2(0,((count)) / 10.0f);
		this.renderer.material.SetTextureOffset ("_MainTex", offset);
	}
}
