/*
 * Scrolls a star layer's texture by each Move amount times scrollMultiplier, keeping each offset
 * within one tile.
 */
using UnityEngine;

public class StarScroll : MonoBehaviour {
	
	public float scrollMultiplier = 1f;
	
	public Transform positionSource;
	private Vector2 offset;
	private Material material;
	

	
	void Start () {
		material = renderer.material;
		offset = material.mainTextureOffset;
	}
	
	public void Move (Vector2 amount) {
		Vector2 t_offset = material.mainTextureOffset + (amount * scrollMultiplier);
		
		// The remainder keeps the sign, so negative offsets stay above -1, e.g. -1.3 becomes -0.3.
		t_offset.x %= 1;
		t_offset.y %= 1;
		
		material.mainTextureOffset = t_offset;
	}
}
