/*
 * Exercises RewardLoaderSaver from Start: it logs each reward type's stored dictionary, saves four
 * assigned rewards as first-time-in-bag, logs again, checks subtype keys, and times the
 * all-rewards and uncollected-rewards queries.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardTest : MonoBehaviour {
	public Collectable aCollectable;
	public Plant plant1;
	public Plant plant2;
	public SpaceshipHeadCustomization spaceshipHeadCustomization;
	void Start () {
		RewardLoaderSaver rewardLoaderSaver = RewardLoaderSaver.GetInstance ();
		// Logs the stored state before anything is saved, so the block after the separator line
		// shows what the saves added.
		Debug.Log (rewardLoaderSaver.GetRewardDictionaryString (typeof(Collectable)));
		Debug.Log (rewardLoaderSaver.GetRewardDictionaryString (typeof(Plant)));
		Debug.Log (rewardLoaderSaver.GetRewardDictionaryString (typeof(SpaceshipHeadCustomization)));
		Debug.Log (rewardLoaderSaver.GetRewardDictionaryString (typeof(SpaceshipPatternCustomization)));
		Debug.Log (rewardLoaderSaver.GetRewardDictionaryString (typeof(SpaceshipParticleCustomization)));
		Debug.Log (rewardLoaderSaver.GetRewardDictionaryString (typeof(SpaceshipTopCustomization)));
		// The aCollectable, plant1, plant2 and head customization fields must be assigned in the
		// inspector, because they are passed straight to SaveReward and dereferenced below.
		rewardLoaderSaver.SaveReward (aCollectable, RewardCollectStatus.FirstTimeInBag);
		rewardLoaderSaver.SaveReward (plant1, RewardCollectStatus.FirstTimeInBag);
		rewardLoaderSaver.SaveReward (plant2, RewardCollectStatus.FirstTimeInBag);
		rewardLoaderSaver.SaveReward (spaceshipHeadCustomization, RewardCollectStatus.FirstTimeInBag);
		Debug.Log("----------------------------------------------------------");
		Debug.Log (rewardLoaderSaver.GetRewardDictionaryString (typeof(Collectable)));
		Debug.Log (rewardLoaderSaver.GetRewardDictionaryString (typeof(Plant)));
		Debug.Log (rewardLoaderSaver.GetRewardDictionaryString (typeof(SpaceshipHeadCustomization)));
		// The checks below look entries up by the string each reward's GetRewardSubtypeString
		// returns.
		Dictionary<string, int> plantDictionary = rewardLoaderSaver.GetRewardDictionary (typeof(Plant));
		Dictionary<string, int> collectableDictionary = rewardLoaderSaver.GetRewardDictionary (typeof(Collectable));
		Dictionary<string, int> headCustomizationDictionary = rewardLoaderSaver.GetRewardDictionary (typeof(SpaceshipHeadCustomization));
		Dictionary<string, int> topCustomizationDictionary = rewardLoaderSaver.GetRewardDictionary (typeof(SpaceshipTopCustomization));
		Dictionary<string, int> patternCustomizationDictionary = rewardLoaderSaver.GetRewardDictionary (typeof(SpaceshipPatternCustomization));
		Dictionary<string, int> particleCustomizationDictionary = rewardLoaderSaver.GetRewardDictionary (typeof(SpaceshipParticleCustomization));
		if (collectableDictionary.ContainsKey (aCollectable.GetRewardSubtypeString ()))
		{
			Debug.Log(aCollectable.GetRewardSubtypeString() + " is already saved in preferences");
		}
		if (headCustomizationDictionary.ContainsKey (spaceshipHeadCustomization.GetRewardSubtypeString ()))
		{
			Debug.Log(spaceshipHeadCustomization.GetRewardSubtypeString() + " is already saved in preferences");
		}
		// realtimeSinceStartup is used because it keeps advancing within a single frame, unlike
		// Time.time.
		float start = Time.realtimeSinceStartup;
		Dictionary <string, int> allRewardDictionary = rewardLoaderSaver.GetAllRewardsDictionary();
		float end = Time.realtimeSinceStartup - start;
		Debug.Log ( "time used to get all rewards " + end );
		if (allRewardDictionary.ContainsKey (aCollectable.GetRewardSubtypeString ()))
		{
			Debug.Log(aCollectable.GetRewardSubtypeString() + " is already saved in preferences");
		}
		float start2 = Time.realtimeSinceStartup;
		// Each returned entry is a reward name string, logged one per line below.
		List<string> uncollectedRewards = rewardLoaderSaver.GetUncollectRewards();
		float end2 = Time.realtimeSinceStartup - start2;
		Debug.Log ( "time used to get uncollected" + end2 );
		foreach (string rewardName in uncollectedRewards)
		{
			Debug.Log("uncollected reward " + rewardName);
		}
		float start3 = Time.realtimeSinceStartup;
		// Runs the uncollected query a second time and times it again, so the two durations can be
		// compared.
		uncollectedRewards = rewardLoaderSaver.GetUncollectRewards();
		float end3 = Time.realtimeSinceStartup - start3;
		Debug.Log ( "time used to get uncollected the second time" + end3 );
	}
}
