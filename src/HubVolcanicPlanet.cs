/*
 * Scrolls the lava texture by speed every frame and plays a steam sound while the ship is within
 * 30 units. A coroutine compares the squared distance with 900: inside that range it starts the
 * sound and waits 5 seconds; outside it stops the sound at once and checks again every 0.2
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class HubVolcanicPlanet : MonoBehaviour 
{
	[SerializeField]
	private MeshRenderer lavaMesh;
	[SerializeField]
	private Vector2 speed = Vector2.zero;
	
	private float distanceToPlaySteamSound = 30f;
	private float squareDistanceToPlaySteamSound;
	
	private Material lava;
	private EvsaTecEvent smokeSound;
	
	void Awake()
	{
		lava = lavaMesh.material;
		squareDistanceToPlaySteamSound = distanceToPlaySteamSound * distanceToPlaySteamSound;
	}
	
	// Use this for initialization
	void Start () 
	{
		GetSound();
		StartCoroutine(CheckSpaceShipDistance());
	}

	/// <summary>
	/// Switching its tile off stops the check; it starts again when the volcano is enabled again.
	/// </summary>
	void OnEnable()
	{
		// On the first enable Awake has run but Start has not, so smokeSound is still null and
		// Start launches the check instead.
		if (smokeSound != null) {
			StartCoroutine(CheckSpaceShipDistance());
		}
	}

	void OnDestroy()
	{
		StopCoroutine(CheckSpaceShipDistance());
		RealeaseSound();
	}
	
	// Update is called once per frame
	void Update () 
	{
		lava.mainTextureOffset += speed;
	}
	
	private void GetSound()
	{
		smokeSound = EvsaTecHelper.GetEvent("event:/SFX/hub/hubVolcanoSteam", false);
	}
	
	private void RealeaseSound()
	{
		smokeSound.StopAndReleaseEvent(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
	}
	
	private IEnumerator CheckSpaceShipDistance()
	{
		while (true) {
			if ((HubShipManager.GetInstance().GetShipTransform.position - transform.position).sqrMagnitude < squareDistanceToPlaySteamSound) {
				smokeSound.Start();
				yield return new WaitForSeconds(5);
			}
			else {
				smokeSound.Stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
				yield return new WaitForSeconds(0.2f);
			}
		}
	}
}
