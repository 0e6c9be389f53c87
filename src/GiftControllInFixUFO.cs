/*
 * Makes the gift collectable. After ListenToReward hooks up the child input, a touch detaches the
 * gift, saves its reward, shows the collect UI and raises OnCollected.
 */
using UnityEngine;

public class GiftControllInFixUFO : MonoBehaviour
{
	private UnityInputDetectorBehaviour input;
	private Reward reward;
	public delegate void OnCollectedHandler ();
	public event OnCollectedHandler OnCollected;
	
	private void GiftOnTouch (UnityInputDetectorTouch touch)
	{
		// Unparenting frees the gift from its parent's transform.
		GetComponent <Transform> ().parent = null;
		EvsaTecHelper.PlayOneShot ("event:/SFX/global/globalNewWin");
		RewardLoaderSaver.GetInstance ().SaveReward (reward, RewardCollectStatus.FirstTimeInBag);
		RewardGenerator.instance.StopRewardEfecct ();
		((InGameUISpace)InGameUI.inGameUI).ShowCollectHide (reward);
		if (OnCollected != null) {
			OnCollected ();
		}
	}
	
	public void ListenToReward ()
	{
		input = GetComponentInChildren <UnityInputDetectorBehaviour> ();
		reward = GetComponentInChildren <Reward> ();
		input.OnTouch += GiftOnTouch;
	}
	
	void OnDestroy ()
	{
		// input stays null if ListenToReward never ran, so this check avoids an exception.
		if (input != null) {
			input.OnTouch -= GiftOnTouch;
		}
	}
}
