/*
 * Puts one randomly chosen uncollected reward, loaded by name from the rewards resources, under a
 * holder transform, or hides the holder if none remain. Tapping this object pops the
 * BlackholeBubble on it and saves the chosen reward as first time in bag.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UnityInputDetectorBehaviour2D))]
public class BlackholeRewardGenerator : MonoBehaviour {
	[SerializeField] Transform uncollectedRewardObjectToParrent;
	[SerializeField] float rewardSize = 1;
	Reward randomReward;
	public Reward RandomReward {
		get{ return randomReward;}
	}

	Reward uncollectedReward;

	RewardLoaderSaver rewardLoaderSaver;

	GameObject objectInstanceOfReward;



	void Awake(){
		// Subscribed in Awake and removed in OnDestroy, so a destroyed object leaves no handler on
		// the detector.
		GetComponent<UnityInputDetectorBehaviour2D>().OnTouch += OnTouch;
	}
	// Use this for initialization
	void Start () {
		rewardLoaderSaver = RewardLoaderSaver.GetInstance();
		GetRandomUncollectedReward();
	}

	void OnDestroy(){
		GetComponent<UnityInputDetectorBehaviour2D>().OnTouch -= OnTouch;
	}
	
	void GetRandomUncollectedReward () {

		List<string> rewards = rewardLoaderSaver.GetUncollectRewards();
		if(rewards.Count > 0){
			// Int Random.Range excludes the maximum, so any list index can be picked.
			int randomReward = Random.Range(0,rewards.Count);
			Debug.Log("rewards/" + rewards[randomReward]);
			Object rewardPrefab = Resources.Load("rewards/" + rewards[randomReward]);
			// A name with no matching prefab leaves both the instance and RandomReward null.
			objectInstanceOfReward = rewardPrefab == null ? null : Instantiate(rewardPrefab) as GameObject;
			
			if (objectInstanceOfReward != null){
				objectInstanceOfReward.transform.parent = uncollectedRewardObjectToParrent;
				objectInstanceOfReward.transform.localPosition = Vector3.zero;
				objectInstanceOfReward.transform.localScale = Vector3.one * rewardSize;
				objectInstanceOfReward.SetActive(false);
				this.randomReward = objectInstanceOfReward.GetComponent<Reward>();
				objectInstanceOfReward.SetActive(true);
			}
		}else{
			uncollectedRewardObjectToParrent.gameObject.SetActive(false);
		}

	}
	
	void OnTouch(UnityInputDetectorTouch2D touch){
		GetComponent<BlackholeBubble>().Disappear();
		rewardLoaderSaver.SaveReward(randomReward,RewardCollectStatus.FirstTimeInBag);
	}
}
