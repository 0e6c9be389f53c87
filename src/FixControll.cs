/*
 * Raises fixFinishedEvent to subscribers such as BrokenPart and plays one-shot repair sounds.
 */
using UnityEngine;

public class FixControll : MonoBehaviour
{
	
	public delegate void FixEvent ();
	public event FixEvent fixFinishedEvent;
	
	void Start ()
	{

	}
	
	void Update ()
	{
	
	}
	
	void FixFinished ()
	{
		// The null check avoids raising the event when there are no subscribers.
		if (fixFinishedEvent != null) {
			fixFinishedEvent ();
		}
	}
	
	void PlayScrewdriverSound ()
	{
		EvsaTecHelper.PlayOneShot ("event:/SFX/ufo/ufoRepairScrewdriver");
	}

	void PlayLightBulbSound ()
	{
		EvsaTecHelper.PlayOneShot ("event:/SFX/ufo/ufoRepairLightbulb");
	}
}
