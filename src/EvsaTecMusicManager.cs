using System;

public class EvsaTecMusicManager
{

	/// <summary>
	/// The music supplier delegate that will be called when supplying music, with the parameter sceneName.
	/// </summary>
	private static MusicClipIndexSupplier MusicSupplierDelegate=null;
	/// <summary>
	/// Null until InitiateMusicManager runs. TurnOn and TurnOffMusic throw before that.
	/// </summary>
	public static EvsaTecEvent musicEvent
	{
		get;
		private set;
	}

	private static bool initialized = false;

	/// <summary>
	/// Initiates the music manager.
	/// </summary>
	/// <param name="aMusicSupplierDelegate">A delegate that will be called when supplying music, with the parameter SceneName</param>
	/// <param name="aMusicEvent">A music event path.</param>
	public static void InitiateMusicManager(MusicClipIndexSupplier aMusicSupplierDelegate, string aMusicEvent)
	{
		// Only the first call takes effect; later delegates and event paths are ignored.
		if (!initialized)
		{
			musicEvent = new EvsaTecEvent(aMusicEvent);
			// Reads the saved setting, so ParentPageOptionSaver must exist by this point.
			SetSavedMusicVolume();
			MusicSupplierDelegate=aMusicSupplierDelegate;
			initialized = true;
		}
	}

	/// <summary>
	/// Starts the music for a scene with name <paramref name="sceneName"/>.
	/// </summary>
	/// <param name="sceneName">The name of the scene to start the music for</param>
	public static void StartMusicFor(string sceneName)
	{
		if (initialized)
		{
			int clipIndex = MusicSupplierDelegate.Invoke(sceneName);
			PlayClip(clipIndex);
		}
		else
		{
			throw new Exception("EvsaTecMusicManager not initialized");
		}
	}

	/// <summary>
	/// Plays the music clip with index <paramref name="clipIndex"/>
	/// </summary>
	/// <param name="clipIndex">Index of the music clip to play.</param>
	private static void PlayClip(int clipIndex)
	{
		// Changing the music only changes the MusicType parameter. A track that is already playing
		// keeps running and is not restarted.
		musicEvent.SetValue("MusicType", (float)clipIndex);
		if (!musicEvent.IsPlaying())
		{
			musicEvent.Start();
		}
	}

	/// <summary>
	/// Sets the saved volume.
	/// </summary>
	private static void SetSavedMusicVolume()
	{
		if (ParentPageOptionSaver.weakReferencesInstance.musicEnabled)
		{
			TurnOnMusic();
		}
		else
		{
			TurnOffMusic();
		}
	}

	/// <summary>
	/// Turns off music by setting volume to 0.
	/// </summary>
	public static void TurnOffMusic()
	{
		musicEvent.SetVolume(0f);
	}

	/// <summary>
	/// Turns on music by setting volume to 1.
	/// </summary>
	public static void TurnOnMusic()
	{
		musicEvent.SetVolume(1f);
	}
}
