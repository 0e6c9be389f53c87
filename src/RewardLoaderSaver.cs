using UnityEngine;
using System;
using System.Collections.Generic;
using VelvaVo;

/// <summary>
/// Keeps the rewards in the bag in PlayerPrefs: for each kind of reward, each subtype's value (its
/// GetRewardSubtypeString), saved as URL-encoded data under the kind's name. A plant's value is how
/// many the player has; any other reward's is its RewardCollectStatus.
/// </summary>
public class RewardLoaderSaver {
	static RewardLoaderSaver instance;

	/// <summary>Each kind of reward with the enum that names its subtypes.</summary>
	static readonly Dictionary<Type, Type> rewardKinds = new Dictionary<Type, Type> {
		{ typeof(Plant), typeof(PlantType) },
		{ typeof(Collectable), typeof(CollectableType) },
		{ typeof(SpaceshipTopCustomization), typeof(SpaceshipTopType) },
		{ typeof(SpaceshipHeadCustomization), typeof(SpaceshipHeadType) },
		{ typeof(SpaceshipPatternCustomization), typeof(SpaceshipPatternType) },
		{ typeof(SpaceshipParticleCustomization), typeof(SpaceshipParticleType) }
	};

	public static RewardLoaderSaver GetInstance(){
		if (instance == null) {
			instance = new RewardLoaderSaver();
		}
		return instance;
	}

	/// <summary>
	/// A plant found for the first time in the bag adds one to its count; one already in the bag is
	/// only kept there. Any other reward stores the status.
	/// </summary>
	public void SaveReward(Reward reward, RewardCollectStatus status){
		Dictionary<string, int> dictionary = GetRewardDictionary(reward.GetType());
		string subtype = reward.GetRewardSubtypeString();
		int count;
		dictionary.TryGetValue(subtype, out count);
		dictionary[subtype] = !(reward is Plant) ? (int)status
			: status == RewardCollectStatus.FirstTimeInBag ? count + 1 : Math.Max(count, 1);
		Save(reward.GetType(), dictionary);
	}

	/// <summary>
	/// A plant fed to an alien leaves the bag.
	/// </summary>
	public void RemovePlant(PlantType plantType){
		Dictionary<string, int> dictionary = GetRewardDictionary(typeof(Plant));
		int count;
		if (dictionary.TryGetValue(plantType.ToString(), out count)) {
			if (count > 1) {
				dictionary[plantType.ToString()] = count - 1;
			}
			else {
				dictionary.Remove(plantType.ToString());
			}
			Save(typeof(Plant), dictionary);
		}
	}

	public string GetRewardDictionaryString(Type rewardType){
		return PlayerPrefs.GetString(rewardType.ToString(), string.Empty);
	}

	public Dictionary<string, int> GetRewardDictionary(Type rewardType){
		Dictionary<string, int> dictionary = new Dictionary<string, int>();
		string saved = GetRewardDictionaryString(rewardType);
		DeploymentURLEncodedData data = new DeploymentURLEncodedData();
		if (saved.Length > 0 && data.Load(saved)) {
			foreach (KeyValuePair<string, string> entry in data.ToDictionary()) {
				dictionary[entry.Key] = int.Parse(entry.Value);
			}
		}
		return dictionary;
	}

	/// <summary>
	/// The counts of the kind of reward whose subtypes T names.
	/// </summary>
	public Dictionary<T, int> GetRewardDictionary<T>(){
		Dictionary<T, int> dictionary = new Dictionary<T, int>();
		foreach (KeyValuePair<Type, Type> kind in rewardKinds) {
			if (kind.Value == typeof(T)) {
				foreach (KeyValuePair<string, int> entry in GetRewardDictionary(kind.Key)) {
					dictionary[(T)Enum.Parse(typeof(T), entry.Key)] = entry.Value;
				}
			}
		}
		return dictionary;
	}

	public Dictionary<string, int> GetAllRewardsDictionary(){
		Dictionary<string, int> all = new Dictionary<string, int>();
		foreach (Type rewardType in rewardKinds.Keys) {
			foreach (KeyValuePair<string, int> entry in GetRewardDictionary(rewardType)) {
				all[entry.Key] = entry.Value;
			}
		}
		return all;
	}

	/// <summary>
	/// The names of the rewards under Resources "rewards/" that are not in the bag yet.
	/// </summary>
	public List<string> GetUncollectRewards(){
		Dictionary<string, int> collected = GetAllRewardsDictionary();
		List<string> uncollected = new List<string>();
		foreach (Type subtypes in rewardKinds.Values) {
			foreach (string name in Enum.GetNames(subtypes)) {
				if (!collected.ContainsKey(name) && Resources.Load("rewards/" + name) != null) {
					uncollected.Add(name);
				}
			}
		}
		return uncollected;
	}

	void Save(Type rewardType, Dictionary<string, int> dictionary){
		DeploymentURLEncodedData data = new DeploymentURLEncodedData();
		foreach (KeyValuePair<string, int> entry in dictionary) {
			data.Set(entry.Key, entry.Value.ToString());
		}
		PlayerPrefs.SetString(rewardType.ToString(), data.ToString());
		PlayerPrefs.Save();
	}
}
