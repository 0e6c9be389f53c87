using UnityEngine;

public class WormHeadAnimation : MonoBehaviour
{
	/** Serialized SpriteRenderer component reference*/
	[SerializeField]
	private SpriteRenderer spriteRenderer;

	/** Serialized sprints for animation*/
	[SerializeField]
	private Sprite[] sprites;

	/** frames per second*/
	[SerializeField]
	private float fps;

	/** Used in sprite animation*/
	private int counter;

	/** Added every call (used in backward animation)*/
	private int addition = 1;

	/** Start */
	void Start ()
	{
		UpdateSprite ();
	}

	/** Update animation frame counter*/
	private void UpdateCounter()
	{
		counter += addition;
		// The counter ping-pongs through the frames. With 3 sprites the order is 1, 2, 1, 0, 1,
		// and so on, starting at index 1.
		if(counter > sprites.Length - 1)
		{
			counter = sprites.Length - 1;
			addition = -1;
		}
		if(counter < 0)
		{
			counter = 0;
			addition = 1;
		}
	}

	/** Update the sprite with the current counter value*/
	private void UpdateSprite()
	{
		UpdateCounter ();
		spriteRenderer.sprite = sprites[counter];
		// The animation reschedules itself every 1/fps seconds, so fps must be above zero.
		Invoke ("UpdateSprite", 1/fps);
	}
}
