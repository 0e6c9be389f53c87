using UnityEngine;
using System;

namespace DRATEREX {
	/// <summary>
	/// The bag in the in-game UI that rewards fly into, with the points they fly through, the
	/// effects around it and the plant counter.
	/// </summary>
	public class UIContainer : UIElement {
		public static UIContainer instance { get; private set; }

		public GameObject PlantMovePoint;
		public GameObject PlantMovePointInBag;
		public ParticleSystem PlantEffect;
		public ParticleSystem PlantEffectOnTopOfTheBag;
		[SerializeField]
		UICountFlowers plantCounter;
		[SerializeField]
		Animator bagAnimator;

		protected override void Awake(){
			base.Awake();
			instance = this;
		}

		void OnDestroy(){
			if (instance == this) {
				instance = null;
			}
		}

		/// <summary>The reward has shrunk where it was found: the bag opens.</summary>
		public void MoveObjectToContainerComplete(){
			if (bagAnimator != null) {
				bagAnimator.SetTrigger("Open");
			}
		}

		/// <summary>The reward has grown at the move point and now flies into the bag.</summary>
		public void MoveObjectScaleUpComplete(){
			if (PlantEffectOnTopOfTheBag != null) {
				PlantEffectOnTopOfTheBag.Play();
			}
		}

		/// <summary>The reward is in the bag: the bag closes and the UI is told.</summary>
		public void MoveObjectInBagComplete(){
			if (bagAnimator != null) {
				bagAnimator.SetTrigger("Close");
			}
			InGameUISpace inGameUISpace = InGameUI.inGameUI as InGameUISpace;
			if (inGameUISpace != null) {
				inGameUISpace.RewardInContainer();
			}
		}

		public void PlayPickUpRewardSoundBaseOnCollectableType(string collectableType){
			EvsaTecHelper.PlayOneShot("event:/SFX/global/globalPickCollectable", "CollectableType", (int)Enum.Parse(typeof(CollectableType), collectableType));
		}

		/// <summary>Shows how many plants of that type are in the bag.</summary>
		public void UpdateUICollectedPlantCount(string plantType){
			int count;
			RewardLoaderSaver.GetInstance().GetRewardDictionary(typeof(Plant)).TryGetValue(plantType, out count);
			if (plantCounter != null) {
				plantCounter.SetCountFlowers(count);
			}
		}
	}
}
