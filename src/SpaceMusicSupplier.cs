public class SpaceMusicSupplier
{
	/// <summary>
	/// Supplies the music clip for desired scene.
	/// </summary>
	/// <returns>The index of the desired music clip to play.</returns>
	/// <param name="sceneName">Name of the scene.</param>
	public static int SupplyMusicClipForScene(string sceneName)
	{
		int clipIndex = 0;
		// Index order is Intro 0, Earth 1, any other scene 2, BlackHole 3. These must match the
		// values of the music event's MusicType parameter.
		if (sceneName == SceneType.Intro.ToString())
		{
			clipIndex = 0;
		}
		else if (sceneName == SceneType.Earth.ToString())
		{
			clipIndex = 1;
		}
		else if (sceneName == SceneType.BlackHole.ToString())
		{
			clipIndex = 3;
		}
		else
		{
			clipIndex = 2;
		}

		return clipIndex;
	}
}
