/*
 * Builds the feed-the-aliens scene. The landing ship carries the panda, and the panda's script is
 * handed to both aliens. Each alien gets a normal form plus one transformation and one variant per
 * plant type. Every pool in the bag shares one draggable icon prefab and one list of the aliens'
 * normal colliders as drop targets, and the garden gets one spawner per plant type. References
 * that run both ways are set once both sides exist, and every root is switched on at the end.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>An alien: its normal self, a transformation and a variant per plant type, and the walk path.</summary>
	static AlienController Alien(string name, Transform house, Vector3 position, PandaControllInFeedAlien panda, int alienNumber)
	{
		// Alien root under the house. The normal form has its own collider, input detector and
		// Animator; the transfer and variant groups each hold one child per plant type.
		GameObject alien = Make(name, house, position);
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
			// Both lists gain one entry on each pass, so index k in transferETs and in
			// variantAliens stands for the same plant type.
			transferETs.Add(transfer.Add<TransferET>("model", Make("Model", transfer.transform).transform));
			GameObject variant = Make("Variant" + type, variants.transform);
			variant.Add<Animator>();
			variantAliens.Add(variant.Add<VariantAlien>());
		}
		transfers.Add<TransferETControll>("transferET", transferETs.ToArray());
		variants.Add<VariantETController>("variantAliens", variantAliens.ToArray());
		// The path Animator sits on the alien root, apart from the normal form's Animator, which
		// plays StandIdle1.
		return alien.Add<AlienController>("pathAnimator", alien.Add<Animator>(), "panda", panda, "alienNumber", alienNumber);
	}

	/// <summary>
	/// Feed the aliens: under the scene, the landing ship carrying the panda, who walks out, and the
	/// aliens' house with its door and both aliens; the lever and its smoke; a plant spawner for each
	/// plant type, three of which grow a plant to tap; and in the bag a pool of each plant type,
	/// whose icons can be dragged onto the aliens.
	/// </summary>
	public static void FeedAliens()
	{
		SceneWithUI<FeedAlienScene>(SceneType.FeedAlien);
		Transform scene = IScene.currentScene.transform;
		GameObject rocket = Make("Rocket", scene, new Vector3(-6, 0, 0));
		rocket.Add<SpaceShipInFeedAlien>("spaceshipShakeAni", Clips(rocket, "SpaceshipShakeAni"));
		// The ship is built under the rocket, and its Animation gets a SpaceshipLands clip through
		// the hook that Ship runs before its standard parts.
		Ships.ShipLevel(SpaceshipParticleType.Particle02, ship => ship.Add<Animation>("clip", Player.Clip("SpaceshipLands", 2)), rocket.transform);
		// The panda is a child of the rocket, so it moves with the rocket.
		GameObject panda = Make("Panda", rocket.transform, new Vector3(1, -2, 0));
		GameObject pandaModel = Tappable("PandaModel", panda.transform, Vector3.zero);
		pandaModel.Add<Animator>();
		pandaModel.Add<PandaAnimationControll>();
		// The walk-path Animator is on the panda root and the body Animator is on the tappable
		// model, so path and pose are separate components.
		PandaControllInFeedAlien pandaScript = panda.Add<PandaControllInFeedAlien>("pandaWalkPathAnimator", panda.Add<Animator>(), "pandaAnimator", pandaModel.GetComponent<Animator>());

		GameObject house = Make("AliensHouse", scene, new Vector3(2, 0, 0));
		house.Add<Aliens>("door", Make("Door", house.transform).Add<Animator>());
		AlienController left = Alien("LeftAlien", house.transform, new Vector3(-3, 0, 0), pandaScript, 1);
		AlienController right = Alien("RightAlien", house.transform, new Vector3(2, 0, 0), pandaScript, 2);
		// Each alien refers to the other, which can only be set once both exist.
		left.Set("referToAnotherAlien", right);
		right.Set("referToAnotherAlien", left);

		GameObject lever = Make("Lever", null, new Vector3(5.5f, -3, 0));
		lever.Add<Animator>();
		Tappable("Handle", lever.transform, Vector3.zero);
		GameObject[] fumes = new GameObject[2];
		for (int i = 0; i < fumes.Length; i++)
		{
			// Index 0 holds the active crate smoke, which does not play on awake; only index 1,
			// the inactive smoke, plays on awake.
			fumes[i] = Make(i == 0 ? "ActiveFumes" : "InactiveFumes", lever.transform);
			Make("Fume", fumes[i].transform).Add<ParticleSystem>("playOnAwake", i == 1);
		}
		lever.Add<LeverControll>("activeCrateFumes", fumes[0], "inactiveCrateFumes", fumes[1]);

		GameObject icon = Make("FlowerIcon");
		icon.layer = UILayer;
		icon.Add<BoxCollider>();
		icon.Add<Rigidbody>("useGravity", false);
		icon.Add<Drag>();
		GameObject sprite = Make("Sprite", icon.transform);
		sprite.Add<MeshRenderer>();
		sprite.Add<tk2dSprite>();
		UIDraggableImageFlower iconScript = icon.Add<UIDraggableImageFlower>();
		// A single icon is made and passed through Player.Asset, and every pool gets this same
		// UIDraggableImageFlower as its prefab.
		Player.Asset(icon);
		Woken(icon);

		GameObject container = Make("Container", InGameUI.inGameUI.transform, new Vector3(0, -3, 0));
		container.Add<MeshRenderer>();
		container.Add<UIStillImage>("elementID", "Container");
		// Takes the collider of the first NormalETController under each alien, inactive ones
		// included; this one list is shared by every pool as its triggering colliders.
		List<Collider> aliens = new List<Collider> { left.GetComponentsInChildren<NormalETController>(true)[0].collider, right.GetComponentsInChildren<NormalETController>(true)[0].collider };
		// One pool and one garden spawner for every value of PlantType, in declaration order.
		PlantType[] types = (PlantType[])System.Enum.GetValues(typeof(PlantType));
		for (int i = 0; i < types.Length; i++)
		{
			// Pools sit 2 units apart starting at x −4, so the first three are at −4, −2 and 0.
			GameObject pool = Make(types[i] + "Plants", container.transform, new Vector3(i * 2 - 4, 0, 0));
			GameObject counter = Make("Count", pool.transform);
			counter.Add<MeshRenderer>();
			pool.Add<UIFlowersPool>("draggableImageFlowerPrefab", iconScript, "dragCollider", pool.Add<BoxCollider>(), "countFlowers", counter.Add<UICountFlowers>(),
				"triggeringColliders", aliens, "plantTypeEnum", types[i], "elementID", types[i].ToString());
		}
		// Runs after all the pools are built, so every child made in the loop is also put on the
		// UI layer.
		foreach (Transform t in container.GetComponentsInChildren<Transform>(true)) t.gameObject.layer = UILayer;
		GameObject garden = Make("Garden", null, new Vector3(0, -4.3f, 0));
		for (int i = 0; i < types.Length; i++)
		{
			// Spawners sit 1.5 apart starting at x −3 (−3, −1.5, 0, …). Each asset is loaded from
			// rewards/ by the plant type's name, and Resources.Load returns null when nothing has
			// that path.
			Make("PlantSpawner" + i, garden.transform, new Vector3(i * 1.5f - 3, 0, 0)).Add<PlantSpawner>("plantType", Resources.Load("rewards/" + types[i]));
		}
		foreach (GameObject go in new[] { rocket, house, lever, container, garden }) Woken(go);
	}
}
