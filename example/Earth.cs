using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Earth: the ship, the button, the holder and the platform that slide in, two plants and two
	/// trees that sway, and the customization panel in the in-game UI.
	/// </summary>
	public static void Earth()
	{
		SceneWithUI(SceneType.Earth);
		Ships.Ship();
		Animated<EarthButton>("EarthButton", new Vector3(-4, -3, 0));
		Animated<EarthHolderSlide>("EarthHolder", new Vector3(-2, -3, 0));
		Animated<EarthPlatformSlide>("EarthPlatform", new Vector3(0, -4, 0));
		for (int i = 0; i < 2; i++)
		{
			Animated<EarthPlant>("EarthPlant" + i, new Vector3(3 + i, -3, 0));
			Animated<EarthTrees>("EarthTree" + i, new Vector3(-6 + 12 * i, -1, 1));
		}
		CustomizationPanel(InGameUI.inGameUI.transform);
	}

	static void Animated<T>(string name, Vector3 position) where T : Component
	{
		GameObject go = Make(name, null, position);
		go.Add<Animator>();
		go.Add<T>();
		go.Wake();
	}

	/// <summary>The customization panel in the in-game UI, with a pool of icons for each kind of look.</summary>
	public static CustomizationPanel CustomizationPanel(Transform ui)
	{
		GameObject panel = Make("CustomizationPanel", ui);
		panel.Add<MeshRenderer>();
		string[] kinds = { "Tops", "Heads", "Patterns", "Particles" };
		UICustomizationPool[] pools = new UICustomizationPool[kinds.Length];
		for (int i = 0; i < kinds.Length; i++)
		{
			GameObject pool = Make(kinds[i], panel.transform, new Vector3(i * 2 - 3, 0, 0));
			Make("Icon", pool.transform).Add<MeshRenderer>();
			pool.Add<BoxCollider>();
			pools[i] = pool.Add<UICustomizationPool>("elementID", kinds[i]);
		}
		CustomizationPanel script = panel.Add<CustomizationPanel>("elementID", "CustomizationPanel", "customizationPools", pools);
		Woken(panel);
		return script;
	}
}
