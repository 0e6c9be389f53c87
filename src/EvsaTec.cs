using FMOD;
using FMOD.Studio;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wraps a single FMOD event instance. Its parameters are read once, when the object is built.
/// </summary>
public class EvsaTecEvent
{
	/// <summary>
	/// Static list that is emptied only by CleanCachedEvents. Until then it keeps its events
	/// reachable.
	/// </summary>
	private static List<EvsaTecEvent> cachedEvents = new List<EvsaTecEvent>();

	private EventInstance eventInstance;

	private FMOD.Studio.ParameterInstance[] parameterInstances;

	/// <summary>
	/// Initializes a new instance of <see cref="EvsaTecEvent"/> class.
	/// </summary>
	/// <param name="eventPath">Path to FMOD event. <example> "event:/Sounds/someEvent" </example></param>
	/// <param name="cached">Determines whether event should be stopped when <see cref="EvsaTecEvent.CleanCachedEvents"/> method is called.</param>
	/// <exception cref="System.ArgumentException"> Throws when event is not found in loaded FMOD banks.</exception>
	public EvsaTecEvent(string eventPath, bool cached = false)
	{
		this.eventInstance = FMOD_StudioSystem.instance.GetEvent(eventPath);
		// Throws when the event is missing. The helper PlayOneShot catches this, but
		// EvsaTecSoundsGroup does not.
		if (this.eventInstance == null) { throw new ArgumentException("Sound " + eventPath + " is missing."); }

		// Volume must be set before the instance is started for the general volume to apply from
		// the beginning.
		ApplySoundSettings();
		GetEventParameters();

		if (cached)
		{
			cachedEvents.Add(this);
		}
	}

	/// <summary>
	/// Stops the playing sound in cached event list.
	/// </summary>
	/// <param name="stopMode">The mode by which event should be stopped.</param>
	public static void CleanCachedEvents(STOP_MODE stopMode = STOP_MODE.IMMEDIATE)
	{
		foreach (EvsaTecEvent cachedEvent in cachedEvents)
		{
			if (cachedEvent != null && cachedEvent.eventInstance.isValid())
			{
				cachedEvent.StopAndReleaseEvent(stopMode);
			}
		}
		cachedEvents.Clear();
	}

	/// <summary>
	/// Starts the event.
	/// </summary>
	/// <returns>Returns the <see cref="FMOD.RESULT"/> </returns>
	public RESULT Start()
	{
		return this.eventInstance.start();
	}

	/// <summary>
	/// Sets the value of parameter on index 0.
	/// </summary>
	/// <param name="value">Value.</param>
	/// <returns>Returns the <see cref="FMOD.RESULT"/> </returns>
	public RESULT SetValue(float value)
	{
		// Throws IndexOutOfRange if the event has no parameters.
		return this.parameterInstances[0].setValue(value);
	}

	/// <summary>
	/// Sets the value of parameter with name.
	/// </summary>
	/// <param name="value">Value.</param>
	/// <param name="parameterName">Name of parameter.</param>
	/// <returns>Returns the <see cref="FMOD.RESULT"/> </returns>
	public RESULT SetValue(string parameterName, float value)
	{
		// GetParameter returns null when no parameter has this name, so the call then fails.
		return this.GetParameter(parameterName).setValue(value);
	}

	/// <summary>
	/// Sets the value of parameter width the specified index.
	/// </summary>
	/// <param name="value">Value.</param>
	/// <param name="parameterIndex">Index of parameter that should be set.</param>
	/// <returns>Returns the <see cref="FMOD.RESULT"/> </returns>
	public RESULT SetValue(int parameterIndex, float value)
	{
		return this.parameterInstances[parameterIndex].setValue(value);
	}

	/// <summary>
	/// Sets the 3D position of the sound.
	/// </summary>
	/// <param name="position">world position of sound.</param>
	/// <returns>Returns the <see cref="FMOD.RESULT"/> </returns>
	public RESULT Set3DPosition(Vector3 position)
	{
		ATTRIBUTES_3D attributes = FMOD.Studio.UnityUtil.to3DAttributes(position);
		return this.eventInstance.set3DAttributes(attributes);
	}

	/// <summary>
	/// Determines whether this instance is playing.
	/// </summary>
	/// <returns><c>true</c> if this instance is playing; <c>false</c> otherwise.</returns>
	public bool IsPlaying()
	{
		bool playing = false;
		PLAYBACK_STATE state;
		// The returned result is ignored, so a failed query leaves the state as returned by FMOD.
		GetPlaybackState(out state);
		if (state == PLAYBACK_STATE.PLAYING || state == PLAYBACK_STATE.STARTING)
		{
			playing = true;
		}
		return playing;
	}

	/// <summary>
	/// Gets the state of the playback of the sound.
	/// </summary>
	/// <param name="playbackState">Recived state of playback.</param>
	/// <returns>Returns the <see cref="FMOD.RESULT"/> </returns>
	public RESULT GetPlaybackState(out PLAYBACK_STATE playbackState)
	{
		return this.eventInstance.getPlaybackState(out playbackState);
	}

	/// <summary>
	/// Sets the volume of the sound.
	/// </summary>
	/// <param name="newVolume">New volume.</param>
	/// <returns>Returns the <see cref="FMOD.RESULT"/> </returns>
	public RESULT SetVolume(float newVolume)
	{
		return this.eventInstance.setVolume(newVolume);
	}

	/// <summary>
	/// Gets the volume of the sound.
	/// </summary>
	/// <param name="currentVolume">Current recived volume.</param>
	/// <returns>Returns the <see cref="FMOD.RESULT"/> </returns>
	public RESULT GetVolume(out float currentVolume)
	{
		return this.eventInstance.getVolume(out currentVolume);
	}

	/// <summary>
	/// Stops the the event in speciefic stopMode.
	/// </summary>
	/// <param name="stopMode">Mode of the stopping.</param>
	/// <returns>Returns the <see cref="FMOD.RESULT"/> </returns>
	public RESULT Stop(STOP_MODE stopMode = STOP_MODE.IMMEDIATE)
	{
		return this.eventInstance.stop(stopMode);
	}

	/// <summary>
	/// Releases the event instance.
	/// </summary>
	/// <returns>Returns the <see cref="FMOD.RESULT"/> </returns>
	public RESULT ReleaseEvent()
	{
		return this.eventInstance.release();
	}

	/// <summary>
	/// Stops the sound, with given stopMode and releases the event.
	/// </summary>
	/// <param name="stopMode">Mode of the stop.</param>
	/// <returns>Returns the <see cref="FMOD.RESULT"/> </returns>
	public RESULT StopAndReleaseEvent(STOP_MODE stopMode = STOP_MODE.IMMEDIATE)
	{
		Stop(stopMode);
		return ReleaseEvent();
	}

	/// <summary>
	/// Applies the sound settings, like volume.
	/// </summary>
	private void ApplySoundSettings()
	{
		float volume = 0;
		GetVolume(out volume);
		// Scales the event's authored volume by the global factor. A volume of 0.8 with a factor
		// of 0.5 plays at 0.4.
		SetVolume(volume * EvsaTecHelper.generalSoundVolume);
	}

	/// <summary>
	/// Gets the event parameters.
	/// </summary>
	private void GetEventParameters()
	{
		int parameterCount;
		this.eventInstance.getParameterCount(out parameterCount);
		this.parameterInstances = new FMOD.Studio.ParameterInstance[parameterCount];
		for (int i = 0; i < parameterCount; i++)
		{
			this.eventInstance.getParameterByIndex(i, out this.parameterInstances[i]);
		}
	}

	/// <summary>
	/// Gets parameter with name.
	/// </summary>
	/// <param name="parameterName">Name of desired parameter.</param>
	/// <returns></returns>
	private FMOD.Studio.ParameterInstance GetParameter(string parameterName)
	{
		FMOD.Studio.ParameterInstance instance = null;
		for (int i = 0; i < parameterInstances.Length; i++)
		{
			var parameterInstance = parameterInstances[i];
			if (!parameterInstance.isValid())
			{
				// Stops at the first invalid handle. Any parameters after it are never searched.
				break;
			}

			PARAMETER_DESCRIPTION description;
			parameterInstance.getDescription(out description);

			if (description.name == parameterName)
			{
				instance = parameterInstance;
				break;
			}
		}

		return instance;
	}
}


public class EvsaTecHelper
{
	private static FMOD_Listener _fmod_listener;

	public static float generalSoundVolume = 1.0f;

	public static FMOD_Listener fmod_listener
	{
		get
		{
			// Built on first access and kept across scene loads. It carries a kinematic Rigidbody
			// along with the listener.
			if (_fmod_listener == null)
			{
				GameObject gozmo = new GameObject();
				gozmo.name = "FMOD_Listener";
				UnityEngine.Object.DontDestroyOnLoad(gozmo);
				gozmo.AddComponent<Rigidbody>().isKinematic = true;
				_fmod_listener = gozmo.AddComponent<FMOD_Listener>();
			}

			return _fmod_listener;
		}

		private set
		{

		}
	}

	public static FMOD_Listener CreateFMODListener()
	{
		return fmod_listener;
	}

	/// <summary>
	/// Deletes the fmod listener, and set it null.
	/// </summary>
	public static void DeleteFMODListener()
	{
		UnityEngine.Object.DestroyImmediate(fmod_listener.gameObject);
		// The private setter does nothing, so _fmod_listener is never set to null here. Afterwards
		// the getter sees the destroyed object, which Unity compares equal to null, and builds a
		// new one.
		fmod_listener = null;
	}

	/// <summary>
	/// Plays the sound element - Fires and forgets.
	/// </summary>
	/// <param name="eventPath">Event path.</param>
	public static void PlayOneShot(string eventPath)
	{
		PlayOneShot(eventPath, Vector3.zero);
	}

	/// <summary>
	/// Plays the sound element at the specific position - Fires and forgets.
	/// </summary>
	/// <param name="eventPath">Event path.</param>
	/// <param name="position">World position that sound 3duil should be spawned at.</param>
	public static void PlayOneShot(string eventPath, Vector3 position)
	{
		// NaN means no parameter value is given, so no parameter is set.
		PlayOneShot(eventPath, string.Empty, float.NaN, position);
	}

	/// <summary>
	/// Plays the sound element width specific parameter and value - Fires and forgets.
	/// </summary>
	/// <param name="eventPath">Event path.</param>
	/// <param name="parameterName">Name of parameter that should be set.</param>
	/// <param name="value">Value that the parameter be set to.</param>
	public static void PlayOneShot(string eventPath, string parameterName, float value)
	{
		PlayOneShot(eventPath, parameterName, value, Vector3.zero);
	}

	/// <summary>
	/// Plays the sound element at the specific position width specific parameter and value - Fires and forgets.
	/// </summary>
	/// <param name="eventPath">Event path.</param>
	/// <param name="parameterName">Name of parameter that should be set.</param>
	/// <param name="value">Value that the parameter be set to.</param>
	/// <param name="position">World position that sound 3duil should be spawned at.</param>
	public static void PlayOneShot(string eventPath, string parameterName, float value, Vector3 position)
	{
		EvsaTecEvent eventInstance = null;
		try
		{
			eventInstance = GetEvent(eventPath);
			// With an empty name, the value goes to the first parameter.
			if (!float.IsNaN(value))
			{
				if (!string.IsNullOrEmpty(parameterName))
				{
					eventInstance.SetValue(parameterName, value);
				}
				else
				{
					eventInstance.SetValue(value);
				}
			}


			eventInstance.Set3DPosition(position);
			eventInstance.Start();
		}
		catch (System.Exception e)
		{
			Debug.Log("Playing sound " + eventPath + " failed : " + e);
		}
		finally
		{
			// Release right after Start lets FMOD free the instance once playback ends; a failed
			// play is released too.
			if (eventInstance != null)
			{
				eventInstance.ReleaseEvent();
			}
		}
	}

	/// <summary>
	/// Gets the event by path.
	/// </summary>
	/// <param name="eventPath">Event path.</param>
	/// <returns>Returns the desired event.</returns>
	public static EvsaTecEvent GetEvent(string eventPath, bool cached = false)
	{
		return new EvsaTecEvent(eventPath, cached);
	}
}
