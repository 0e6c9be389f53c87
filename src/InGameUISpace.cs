using UnityEngine;
using DRATEREX;

/// <summary>
/// The in-game UI of the space scenes, with the bag that rewards go into.
/// </summary>
public class InGameUISpace : InGameUI {
	public delegate void RewardsHandler();

	/// <summary>Raised when a reward has gone into the bag.</summary>
	public event RewardsHandler MoveRewardsToContainerComplete;

	bool hideBagWhenDone;

	/// <summary>
	/// Shows the bag, puts the reward into it, and hides the bag again.
	/// </summary>
	public void ShowCollectHide(Reward reward){
		UIContainer.instance.Show();
		hideBagWhenDone = true;
		MoveObjectToContainer(reward);
	}

	/// <summary>
	/// Sends the reward into the bag through its Container3dPlantController.
	/// </summary>
	public void MoveObjectToContainer(Reward reward){
		reward.GetComponent<Container3dPlantController>().MoveObjectToContainer(reward);
	}

	public void RewardInContainer(){
		if (hideBagWhenDone) {
			hideBagWhenDone = false;
			UIContainer.instance.Hide();
		}
		if (MoveRewardsToContainerComplete != null) {
			MoveRewardsToContainerComplete();
		}
	}
}
