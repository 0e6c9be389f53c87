/*
 * Builds the liquid test scene: a water trigger that holds three coloured bubble prefabs, and a
 * liquid that pools a third-version bubble template. The liquid and its bubble template share the
 * same three material objects.
 */
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// A bubble with zero gravity scale, a 0.5 square collider and a rendered Plane child. It is
	/// passed through Player.Asset and then switched on with all its children.
	/// </summary>
	static GameObject BubblePrefab(string name)
	{
		GameObject bubble = Make(name);
		bubble.Add<Rigidbody2D>("gravityScale", 0f);
		bubble.Add<BoxCollider2D>("size", new Vector2(0.5f, 0.5f));
		bubble.Add<Bubble>();
		Make("Plane", bubble.transform).Add<MeshRenderer>();
		Woken(Player.Asset(bubble));
		return bubble;
	}

	/// <summary>
	/// The liquid test: the water that spawns coloured bubbles under the mouse, and the pool of
	/// bubbles of the third version.
	/// </summary>
	public static void LiquidTest()
	{
		MainCamera(5);
		GameObject water = Make("Water");
		water.Add<BoxCollider2D>("isTrigger", true, "size", new Vector2(20, 20));
		water.Add<WaterTest>("red", BubblePrefab("Red"), "green", BubblePrefab("Green"), "blue", BubblePrefab("Blue"));
		water.Wake();

		GameObject liquid = Make("Liquid");
		GameObject bubble = Make("BubbleVer3");
		GameObject plane = Make("Plane", bubble.transform);
		plane.Add<MeshRenderer>();
		Clips(plane, "Pulse");
		// Each colour is one Material object given to both the liquid and the bubble, so a change
		// to one shows on both.
		Material red = new Material(), green = new Material(), blue = new Material();
		bubble.Add<BubbleVer3>("liquid", liquid.Add<LiquidVer3>("bubblesPool", Make("Pool", liquid.transform).transform, "bubble", bubble,
			"red", red, "green", green, "blue", blue, "plane", Make("Plane", liquid.transform).transform), "red", red, "green", green, "blue", blue,
			"plane", plane.GetComponent<MeshRenderer>());
		Player.Asset(bubble);
		Woken(bubble);
		Woken(liquid);
	}
}
