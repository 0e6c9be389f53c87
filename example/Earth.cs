using UnityEngine;

public static partial class Scenes
{
	/// <summary>Earth: the ship, and the customization panel in the in-game UI.</summary>
	public static void Earth()
	{
		SceneWithUI(SceneType.Earth);
		Ships.Ship();
		CustomizationPanel(InGameUI.inGameUI.transform);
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
