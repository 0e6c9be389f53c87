using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the scene and prefab files hold, built as they would build it: objects made inactive,
/// their scripts added and serialized fields set (private [SerializeField] ones too), then woken.
/// </summary>
public static partial class Scenes
{
	/// <summary>The layer of the in-game UI, which only the UI camera renders.</summary>
	public const int UILayer = 5;

	/// <summary>An inactive object: add its scripts, set their fields, then Wake it.</summary>
	public static GameObject Make(string name, Transform parent = null, Vector3 position = default(Vector3))
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = position;
		return go;
	}

	public static T Add<T>(this GameObject go, params object[] fields) where T : Component
	{
		T c = go.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2) c.Set((string)fields[i], fields[i + 1]);
		return c;
	}

	/// <summary>Sets a field as the Inspector does, private [SerializeField] ones too.</summary>
	public static T Set<T>(this T target, string field, object value)
	{
		FieldInfo f = Field(target.GetType(), field);
		if (f != null) f.SetValue(target, value);
		else target.GetType().GetProperty(field).SetValue(target, value);
		return target;
	}

	public static object Get(this object target, string field)
	{
		return Field(target.GetType(), field).GetValue(target);
	}

	static FieldInfo Field(Type t, string name)
	{
		for (; t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) return f;
		}
		return null;
	}

	public static GameObject Wake(this GameObject go) { go.SetActive(true); return go; }

	/// <summary>A main camera looking down +z from z = -10, orthographic, as the 2D scenes have it.</summary>
	public static Camera MainCamera(float size = 5)
	{
		GameObject go = Make("Main Camera", null, new Vector3(0, 0, -10));
		go.tag = "MainCamera";
		Camera c = go.Add<Camera>();
		c.orthographic = true;
		c.orthographicSize = size;
		go.Wake();
		return c;
	}

	/// <summary>
	/// What the player's build holds: the Resources assets, and every level that a load can reach,
	/// under the lower-cased name of its SceneType, as SpaceLoader loads it.
	/// </summary>
	public static void Build()
	{
		LoadingScreen();
		Ships.CustomizerResource();
		Rewards();
		Player.AddLevel("intro", Intro);
		Player.AddLevel("hub", Hub);
		Player.AddLevel("gasstation", GasStation);
		Player.AddLevel("fixufo", FixUFO);
		Player.AddLevel("maze", Maze);
		Player.AddLevel("feedalien", FeedAliens);
		Player.AddLevel("pigtv", PigTV);
		Player.AddLevel("blackhole", Blackhole);
		Player.AddLevel("spaceship", Room);
		Player.AddLevel("earth", Earth);
		Player.AddLevel("liquidtest", LiquidTest);
		Player.AddLevel("uitest", UITest);
	}

	/// <summary>The loading screen prefab: the SpaceLoader and a popping part.</summary>
	public static void LoadingScreen()
	{
		GameObject screen = Scenes.Make("LoadingScreen");
		screen.Add<SpaceLoader>();
		Scenes.Make("Panda", screen.transform).Add<PoppingAnimatedObject>();
		Player.AddResource("LoadingScreen", screen);
		Woken(screen);
	}

	/// <summary>
	/// The Intro: the in-game UI, a button for each level that no hub planet leads to, stacked at the
	/// right, and in test mode the developers' buttons to any level, at the left.
	/// </summary>
	public static void Intro()
	{
		SceneWithUI(SceneType.Intro);
		string[] scenes = { "hub", "earth", "spaceship" };
		for (int i = 0; i < scenes.Length; i++)
		{
			GameObject button = Make(scenes[i] + "Button", null, new Vector3(4, 3 - i * 3, 0));
			button.Add<BoxCollider>("size", new Vector3(3, 2, 1));
			button.Add<UnityInputDetectorBehaviour>();
			button.Add<ExampleButton>("scene", scenes[i]).gameObject.Wake();
		}
		Make("TestButtons").Add<SwitchMinigameButtons>().gameObject.Wake();
	}

	/// <summary>A level with its IScene and the in-game UI with its Back element, seen by a UI camera.</summary>
	public static void SceneWithUI(SceneType type) { SceneWithUI<IScene>(type); }

	public static void SceneWithUI<T>(SceneType type) where T : IScene
	{
		MainCamera();
		Make("Scene").Add<T>("_sceneType", type).gameObject.Wake();
		UI();
	}

	/// <summary>The in-game UI with its Back element and the bag, seen by a UI camera.</summary>
	public static void UI()
	{
		GameObject uiCameraObject = Scenes.Make("UICamera", null, new Vector3(100, 0, -10));
		Camera uiCamera = uiCameraObject.Add<Camera>("orthographic", true);
		uiCameraObject.Wake();
		GameObject ui = Scenes.Make("InGameUI", null, new Vector3(100, 0, 0));
		ui.Add<InGameUISpace>("uiCamera", uiCamera);
		GameObject back = Scenes.Make("Back", ui.transform, new Vector3(-4, 3, 0));
		back.Add<BoxCollider>();
		back.Add<UIStillImage>("elementID", "Back");
		back.Wake();
		GameObject bag = Scenes.Make("Bag", ui.transform, new Vector3(4, -3, 0));
		GameObject counter = Scenes.Make("Counter", bag.transform);
		counter.Add<MeshRenderer>();
		bag.Add<DRATEREX.UIContainer>("PlantMovePoint", Scenes.Make("MovePoint", bag.transform, new Vector3(0, 2, 0)).Wake(),
			"PlantMovePointInBag", Scenes.Make("InBag", bag.transform).Wake(),
			"PlantEffect", Scenes.Make("Effect", bag.transform).Add<ParticleSystem>(), "PlantEffectOnTopOfTheBag", Scenes.Make("TopEffect", bag.transform).Add<ParticleSystem>(),
			"plantCounter", counter.Add<UICountFlowers>());
		foreach (Transform t in bag.GetComponentsInChildren<Transform>(true)) t.gameObject.SetActive(true);
		Camera.main.cullingMask = ~(1 << UILayer);
		uiCamera.cullingMask = 1 << UILayer;
		foreach (Transform t in ui.GetComponentsInChildren<Transform>(true)) t.gameObject.layer = UILayer;
		ui.Wake();
	}
}
