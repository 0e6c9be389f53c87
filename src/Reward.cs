using UnityEngine;

/// <summary>
/// Base of everything that can be found in the minigames and kept in the bag: plants, collectables
/// and spaceship customizations.
/// </summary>
public class Reward : MonoBehaviour {
	[SerializeField]
	RewardType _rewardType;
	public RewardType rewardType
	{
		get{ return _rewardType; }
		private set{ _rewardType = value; }
	}

	/// <summary>
	/// The name of the reward's own kind: its plant, collectable or customization enum name, or the
	/// reward type where a subclass names none.
	/// </summary>
	public virtual string GetRewardSubtypeString (){
		return rewardType.ToString();
	}
}
