using System;
using UnityEngine;

/// <summary>
/// The Unity player's part and no more: the loading screen and the hub level as their scene files
/// would hold them, then the Hub loaded through SpaceLoader as the game loads it.
/// </summary>
static class Program
{
	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	static GameObject Inactive(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	static void LoadingScreen()
	{
		GameObject screen = Inactive("LoadingScreen");
		Add<SpaceLoader>(screen);
		Add<PoppingAnimatedObject>(Inactive("Panda", screen.transform)).gameObject.SetActive(true);
		Player.AddResource("LoadingScreen", screen);
		screen.SetActive(true);
	}

	static void Hub()
	{
		GameObject camera = Inactive("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		Add<Camera>(camera).orthographic = true;
		camera.SetActive(true);

		GameObject scene = Inactive("Hub");
		typeof(IScene).GetField("_sceneType", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(Add<IScene>(scene), SceneType.Hub);
		scene.SetActive(true);

		GameObject ship = Inactive("Ship");
		Add<HubShipManager>(ship).enabled = false;
		ship.SetActive(true);
	}

	static void Main()
	{
		Player.Reset();
		LoadingScreen();
		Player.AddLevel("hub", Hub);
		SpaceLoader.LoadScene(SceneType.Hub);
		Console.WriteLine("Loading the Hub...");
		for (int frame = 0; frame < 600 && Loader.IsLoading(); frame++) Player.Step();
		Console.WriteLine("Loaded level: " + Application.loadedLevelName + ", current scene: " + SpaceLoader.GetCurrentScene()
			+ ", loading: " + Loader.IsLoading() + ", game time: " + Time.time.ToString("F2") + " s");
		Console.WriteLine("FMOD listener on: " + EvsaTecHelper.fmod_listener.transform.parent.name);
	}
}
