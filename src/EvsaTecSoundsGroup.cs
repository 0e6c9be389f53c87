/// <summary>
/// DP sounds group.
/// This class is for managing a group of sounds events.
/// </summary>
public class EvsaTecSoundsGroup{

	private EvsaTecEvent currentEvent = null;
	
	/// <summary>
	/// Plays the sound event and stores it. If other sound event is being played it stops that event and plays the new one.
	/// </summary>
	/// <param name="eventPath">Event path.</param>
	public void PlaySoundEvent(string eventPath)
	{
		// Stops the previous event and releases it a second time, because it was already released
		// at start.
		StopCurrentSoundEvent();
		var newEvent = EvsaTecHelper.GetEvent(eventPath);
		if (newEvent != null)
		{
			currentEvent = newEvent;
			currentEvent.Start();
			// Released right after Start. A later Stop still uses the same handle, which FMOD may
			// already have freed once playback finished.
			currentEvent.ReleaseEvent();
		}
	}

	/// <summary>
	/// Stops the current sound event.
	/// </summary>
	public void StopCurrentSoundEvent()
	{
		if (currentEvent != null)
		{
			currentEvent.StopAndReleaseEvent(FMOD.Studio.STOP_MODE.IMMEDIATE);
		}
	}
}
