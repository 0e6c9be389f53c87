using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The rewards' prefabs under Resources "rewards/": each plant, collectable and ship look that a
	/// generator can make, with a model (a plant's with the collider that its spawner copies), a
	/// collider to tap and the controller that flies it into the bag.
	/// </summary>
	public static void Rewards()
	{
		foreach (PlantType type in Enum.GetValues(typeof(PlantType)))
			Reward(type.ToString(), RewardType.Plant, go => go.Add<Plant>("_plantType", type, "Models", new[] { go.transform.GetChild(0).gameObject }));
		foreach (CollectableType type in Enum.GetValues(typeof(CollectableType)))
			Reward(type.ToString(), RewardType.Collectables, go => go.Add<Collectable>("_collectableType", type));
		foreach (SpaceshipTopType type in Enum.GetValues(typeof(SpaceshipTopType)))
			Reward(type.ToString(), RewardType.SpaceshipCustomization, go => go.Add<SpaceshipTopCustomization>("_topType", type));
		foreach (SpaceshipHeadType type in Enum.GetValues(typeof(SpaceshipHeadType)))
			Reward(type.ToString(), RewardType.SpaceshipCustomization, go => go.Add<SpaceshipHeadCustomization>("_headType", type));
		foreach (SpaceshipPatternType type in Enum.GetValues(typeof(SpaceshipPatternType)))
			Reward(type.ToString(), RewardType.SpaceshipCustomization, go => go.Add<SpaceshipPatternCustomization>("_patternType", type));
		foreach (SpaceshipParticleType type in Enum.GetValues(typeof(SpaceshipParticleType)))
			Reward(type.ToString(), RewardType.SpaceshipCustomization, go => go.Add<SpaceshipParticleCustomization>("_particleType", type));
	}

	static void Reward(string name, RewardType kind, Func<GameObject, Reward> addReward)
	{
		GameObject reward = Make(name);
		reward.Add<BoxCollider>();
		GameObject model = Make("Model", reward.transform);
		if (kind == RewardType.Plant) model.Add<BoxCollider>();
		reward.Add<UnityInputDetectorBehaviour>();
		addReward(reward).Set("_rewardType", kind);
		reward.Add<Container3dPlantController>();
		Player.AddResource("rewards/" + name, reward);
		Woken(reward);
	}
}
