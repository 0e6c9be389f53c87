/*
 * Plays a sprite sheet as a flip book. The texture scale is set to one cell of a rowsNumber by
 * columnsNumber grid. UpdateFrame then moves the texture offset cell by cell and reschedules
 * itself with Invoke at channelFrameRate.
 */
using UnityEngine;

public class TVScreenInHub : MonoBehaviour
{
	[SerializeField]
	private Renderer renderer;

	private Material material;

	private int currentFrame;

	private Vector2 tilling;
	private Vector2 offset;

	private int	framesNumber;

	[SerializeField] private int rowsNumber = 2; 
	[SerializeField] private int columnsNumber = 4;

	[SerializeField] private float channelFrameRate = 8;

	void Awake ()
	{
		SetUpValues ();
	}

	// Use this for initialization
	void Start ()
	{
		UpdateFrame ();
	}

	void SetUpValues()
	{
		material = renderer.material;

		offset = Vector2.zero;
		tilling = Vector2.zero;
		tilling.x = 1f / columnsNumber;
		tilling.y = 1f / rowsNumber;
		material.mainTextureScale = tilling;

		framesNumber = columnsNumber * rowsNumber;
	}

	void UpdateFrame()
	{
		currentFrame++;

		if (currentFrame > framesNumber - 1)
			currentFrame = 0;

		ChangeOffset ();

		UpdateTexture ();

		Invoke ("UpdateFrame", 1f / channelFrameRate);
	}

	void ChangeOffset()
	{
		
		// With 4 columns and 2 rows, frame 5 gives column 1 and row 1, so the offset is (0.25,
		// 0.5).
		offset.x = (currentFrame % columnsNumber) ;
		offset.y = currentFrame / columnsNumber ;

		offset.x *= tilling.x;
		offset.y *= tilling.y;
	
	}

	void UpdateTexture()
	{
		material.mainTextureOffset = offset;
	}
}
