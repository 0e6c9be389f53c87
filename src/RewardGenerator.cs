using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes the reward of a minigame: a random reward not collected yet, from Resources "rewards/",
/// kept hidden under this object until the scene shows it.
/// </summary>
public class RewardGenerator : MonoBehaviour {
	public static RewardGenerator instance { get; private set; }

	[SerializeField]
	ParticleSystem rewardEffect;

	Reward randomReward;
	public Reward RandomReward {
		get {
			if (randomReward == null) {
				randomReward = GenerateRandomReward();
			}
			return randomReward;
		}
	}

	void Awake(){
		instance = this;
	}

	void OnDestroy(){
		if (instance == this) {
			instance = null;
		}
	}

	/// <summary>
	/// When everything is collected, a gas station plant is given again.
	/// </summary>
	Reward GenerateRandomReward(){
		List<string> rewards = RewardLoaderSaver.GetInstance().GetUncollectRewards();
		string rewardName = rewards.Count > 0 ? rewards[Random.Range(0, rewards.Count)] : PlantType.Plant_GasStation.ToString();
		GameObject rewardObject = (GameObject)Instantiate(Resources.Load("rewards/" + rewardName));
		rewardObject.transform.parent = transform;
		rewardObject.transform.localPosition = Vector3.zero;
		rewardObject.SetActive(false);
		return rewardObject.GetComponent<Reward>();
	}

	public void StopRewardEfecct(){
		if (rewardEffect != null) {
			rewardEffect.Stop();
		}
	}
}
