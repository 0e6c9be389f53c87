using UnityEngine;

public class UpdateSpriteColor : MonoBehaviour {

	tk2dSprite sprite;
	MeshFilter spriteMesh;
	// Use this for initialization
	void Start () {
		// Both components must be on the same object, or Update fails on a null reference.
		sprite = GetComponent<tk2dSprite>();
		spriteMesh = GetComponent<MeshFilter>();
	}
	
	// Update is called once per frame
	void Update () {
		// Writes the sprite colour into all four corner vertices every frame.
		spriteMesh.sharedMesh.colors = new Color[]{sprite.color,sprite.color,sprite.color,sprite.color};
	}
}
