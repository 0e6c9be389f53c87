using System;
using UnityEngine;

/// <summary>
/// The start: does the Unity player's part and no more. It registers what the build holds (every
/// level and the Resources assets, as their files would hold them) and a garage level, starts in the garage
/// (a scene started directly, whose editor loader customizes the ship), loads the Hub through
/// SpaceLoader as the game loads it, then steers the ship with a finger and prints where it flies.
/// </summary>
static class Program
{
	static void Main()
	{
		Player.Reset();
		Scenes.Build();
		Player.AddLevel("garage", () => Ships.ShipLevel(SpaceshipParticleType.Particle02));
		Player.StartLevel("garage");
		Player.Step();
		Console.WriteLine("Started in the garage with the ship customized by its editor loader: " + Spaceship.spaceship.GetSpaceshipCustomization());
		SpaceLoader.LoadScene(SceneType.Hub);
		Console.WriteLine("Loading the Hub...");
		while (Loader.IsLoading() && Time.frameCount < 600) Player.Step();
		Console.WriteLine("Loaded level '" + Application.loadedLevelName + "' (" + SpaceLoader.GetCurrentScene() + ") after "
			+ Time.time.ToString("F2") + " s; the FMOD listener rides on " + EvsaTecHelper.fmod_listener.transform.parent.name);

		Transform ship = HubShipManager.GetInstance().GetShipTransform;
		Vector2 finger = new Vector2(Screen.width, Screen.height / 2);
		Console.WriteLine("A finger holds the right edge of the screen:");
		for (int second = 1; second <= 6; second++)
		{
			for (int frame = 0; frame < 60; frame++)
			{
				Player.SetTouches(Player.Finger(1, finger, frame == 0 && second == 1 ? TouchPhase.Began : TouchPhase.Stationary));
				Player.Step();
			}
			Console.WriteLine("  after " + second + " s the ship is at " + ship.position + ", flying at "
				+ HubShipManager.GetInstance().GetRelativeSpeed().ToString("F0") + "% of its top speed");
		}
		Player.SetTouches();
		Console.WriteLine("Exceptions in the game's scripts: " + Player.exceptions.Count);
	}
}
