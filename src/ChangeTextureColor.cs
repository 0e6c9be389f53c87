/*
 * Fills the renderer's texture with a chosen colour from the bottom up, as a wavy front. Start
 * clears every pixel to transparent and resets the row counter `y`. IfStartAddingGas picks the
 * colour and schedules StartGas. While the gas is running, Update paints a band of rows around `y`
 * that widens to 6 rows, and moves `y` up. Once `y` reaches the texture height, the full handling
 * runs once: flag set, input off, sound played, ship sent out.
 */
using UnityEngine;

public class ChangeTextureColor : MonoBehaviour {

	public static ChangeTextureColor instance;
	
	[SerializeField]
	private SpaceshipInGasStation spaceShip;
	
	[SerializeField]
	private DroppingPart dropPart;

	[SerializeField]
	private UnityInputDetectorBehaviour pandaUnityInputDetectorBehaviour;
	
	private int maxLengthForWave = 6;
	private int y;
	private Texture2D texture;
	private int currentWaveLength;
	private float startTime;
	
	private Color red = new Color(245f/255f, 86f/255f, 86f/255f);
	private Color blue = new Color(247f/255f, 42f/255f, 244f/255f);
	private Color green = new Color(61f/255f, 245f/255f, 236f/255f);
	
	private Color used;
	
	private float speed = 4f;
	
	private bool isGasingStart;
	
	private float gasingStartTime;
	
	public bool isGasFull;
	
	private float timeGap;
	
	private bool isPrepareToStart;
	
	private float prepareStartTime;
	
	public void IfStartAddingGas(bool flag, int colorType)
	{
		if(flag)
		{
			if(colorType == 1)
			{
				used = red;
			}
			else if(colorType == 2)
			{
				used = green;
			}
			else
			{
				used = blue;
			}
			// The delay shortens as the fill rises. At y=20 it waits 1.0 s, and timeGap becomes 0.
			Invoke("StartGas", 1.2f - 0.01f * y);
			timeGap = 0.2f - 0.01f * y;
			prepareStartTime = Time.time;
			dropPart.Start(used);
		}
		else
		{
			// A pour released before it started never starts.
			CancelInvoke("StartGas");
			dropPart.Stop();
			// The stop delay scales with how long the button was held. Held 2 s with deltaTime
			// 0.016 gives 2/4*0.016 = 0.008, plus timeGap.
			Invoke("StopGas", (Time.time - prepareStartTime)/speed * Time.deltaTime + timeGap);
		}
	}
	
	public void StopDropPS()
	{
		dropPart.Stop();
	}
	
	public void StartGas()
	{
		if(!isGasFull)
		{
			isGasingStart = true;
			isPrepareToStart = false;
			currentWaveLength = 1;
			startTime = Time.time;
			
			gasingStartTime = Time.time;
		}
	}
	
	public void StopGas()
	{
		CancelInvoke("StartGas");
		isGasingStart = false;
	}
	
	void Start () 
	{
		instance  = this;
		texture = (Texture2D)GetComponent<Renderer>().material.mainTexture;
		used = Color.white;
		used.a = 0f;
		// `y` serves as the row counter while clearing, which is why it is reset to 0 afterwards.
		while(y < texture.height)
		{
			for(int i = 0; i < texture.width; i++)
			{
				texture.SetPixel(i, y, used);
			}
			y++;
		}
		texture.Apply();
		y= 0;
	}
	
	void Update () 
	{
		if(y < texture.height)
		{
			if(isGasingStart)
			{
				if(Time.time - startTime > 0.1f && currentWaveLength < maxLengthForWave)
				{
					currentWaveLength++;
					startTime = Time.time;
				}
				
				if(y < texture.height)
				{
					for (int i = 0; i< texture.width ; i++)
					{
						for (int j=  y- currentWaveLength; j <  y + currentWaveLength; j++)
						{
							// Pixels below a sine curve get the colour and pixels above are
							// cleared. The phase depends on `y`, so the ripple moves as the fill
							// rises.
							if(j < y + Mathf.Sin((i-y*3.5f)/10f )*currentWaveLength ){
								texture.SetPixel(i, j, used);
							}
							else
							{
								texture.SetPixel(i, j, Color.clear);
							}
						}
					}
				}
				
				// The fill moves up one row once more than a frame's deltaTime has passed, which
				// is about one row per frame.
				if(Time.time - gasingStartTime > Time.deltaTime / 1f)
				{
					y++;
					gasingStartTime = Time.time;
				}
				texture.Apply();
			}
			else
			{
				DisableCurrentWave();
			}
		}
		else if(!isGasFull)
		{
			Debug.Log("isGasFull");
			// Setting the flag makes this branch run only on the first frame the texture is full.
			isGasFull = true;
			
			pandaUnityInputDetectorBehaviour.enabled = false;
			EvsaTecHelper.PlayOneShot("event:/SFX/gasStation/gasFull");
			
			spaceShip.SpaceShipFliesOut();
		}
	}
	
	void DisableCurrentWave()
	{
		// After release, the band shrinks by one row every 0.05 s until it reaches zero.
		if(currentWaveLength > 0 && Time.time - startTime > 0.05f )
		{
			for (int i = 0; i< texture.width ; i++)
			{
				for (int j=  y-currentWaveLength -1; j <  y + currentWaveLength +1; j++)
				{
					if(j < y + Mathf.Sin(i/20f )*currentWaveLength ){
						texture.SetPixel(i, j, used);
					}
					else
					{
						texture.SetPixel(i, j, Color.clear);
					}
				}
			}
			
			texture.Apply();
			currentWaveLength--;
			startTime = Time.time;
		}
	}
}
