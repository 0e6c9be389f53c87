using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>An alien: its normal self, a transformation and a variant per plant type, and the walk path.</summary>
	static AlienController Alien(string name, Vector3 position, PandaControllInFeedAlien panda)
	{
		GameObject alien = Make(name, null, position);
		GameObject normal = Make("NormalET", alien.transform);
		normal.Add<BoxCollider>("size", new Vector3(2, 3, 1));
		normal.Add<UnityInputDetectorBehaviour>();
		normal.Add<Animator>().Play("StandIdle1");
		normal.Add<NormalETController>("model", Make("Model", normal.transform).transform);
		GameObject transfers = Make("TransferETs", alien.transform);
		GameObject variants = Make("VariantETs", alien.transform);
		variants.Add<BoxCollider>();
		variants.Add<UnityInputDetectorBehaviour>();
		List<TransferET> transferETs = new List<TransferET>();
		List<VariantAlien> variantAliens = new List<VariantAlien>();
		// In the order of AlienController's flower types, 1 to 5.
		foreach (PlantType type in new[] { PlantType.Plant_Pigtv, PlantType.Plant_GasStation, PlantType.Plant_Earth, PlantType.Plant_Feedalien, PlantType.Plant_Blackhole })
		{
			GameObject transfer = Make("Transfer" + type, transfers.transform);
			transfer.Add<Animator>();
			transferETs.Add(transfer.Add<TransferET>("model", Make("Model", transfer.transform).transform));
			GameObject variant = Make("Variant" + type, variants.transform);
			variant.Add<Animator>();
			variantAliens.Add(variant.Add<VariantAlien>());
		}
		transfers.Add<TransferETControll>("transferET", transferETs.ToArray());
		variants.Add<VariantETController>("variantAliens", variantAliens.ToArray());
		AlienController controller = alien.Add<AlienController>("pathAnimator", alien.Add<Animator>(), "panda", panda);
		Woken(alien);
		return controller;
	}

	/// <summary>
	/// Feed the aliens: two aliens out of their house, the panda, and the bag's pool of the player's
	/// Pig TV plants, whose icons can be dragged onto the aliens.
	/// </summary>
	public static void FeedAliens()
	{
		SceneWithUI<FeedAlienScene>(SceneType.FeedAlien);
		((FeedAlienScene)IScene.currentScene).skipPandaWalkingOut = true;
		GameObject panda = Make("Panda", null, new Vector3(-5, -2, 0));
		Make("PandaModel", panda.transform).Add<UnityInputDetectorBehaviour>().gameObject.Add<PandaAnimationControll>();
		PandaControllInFeedAlien pandaScript = panda.Add<PandaControllInFeedAlien>("pandaWalkPathAnimator", panda.Add<Animator>(), "pandaAnimator", panda.GetComponent<Animator>());
		Woken(panda);
		AlienController left = Alien("LeftAlien", new Vector3(-1, 0, 0), pandaScript);
		AlienController right = Alien("RightAlien", new Vector3(4, 0, 0), pandaScript);
		left.Set("referToAnotherAlien", right);
		right.Set("referToAnotherAlien", left);

		GameObject icon = Make("FlowerIcon");
		icon.layer = UILayer;
		icon.Add<BoxCollider>();
		icon.Add<Rigidbody>("useGravity", false);
		icon.Add<Drag>();
		GameObject sprite = Make("Sprite", icon.transform);
		sprite.Add<MeshRenderer>();
		sprite.Add<tk2dSprite>();
		UIDraggableImageFlower iconScript = icon.Add<UIDraggableImageFlower>();
		Player.Asset(icon);
		Woken(icon);

		Transform ui = InGameUI.inGameUI.transform;
		GameObject pool = Make("PigTVPlants", ui, new Vector3(-4, -3, 0));
		pool.layer = UILayer;
		GameObject counter = Make("Count", pool.transform);
		counter.Add<MeshRenderer>();
		pool.Add<UIFlowersPool>("draggableImageFlowerPrefab", iconScript, "dragCollider", pool.Add<BoxCollider>(), "countFlowers", counter.Add<UICountFlowers>(),
			"triggeringColliders", new List<Collider> { left.GetComponentInChildren<NormalETController>().collider, right.GetComponentInChildren<NormalETController>().collider },
			"elementID", "Container");
		Woken(pool);
	}
}
