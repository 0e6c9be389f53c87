// Stand-in for the legacy FMOD Studio Unity integration (not FMOD): an in-memory event system. Events
// come from the game's bank placeholder, FMODBanks.txt (one line per event path, then the names of
// its parameters); an unknown path gives no event. An instance keeps its volume, parameters, 3D
// position and playback state; one released while it plays goes on until it is stopped. Nothing is heard.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FMOD.Studio;
using UnityEngine;

namespace FMOD
{
	public enum RESULT { OK, ERR_INVALID_HANDLE, ERR_INVALID_PARAM }
}

namespace FMOD.Studio
{
	public enum STOP_MODE { ALLOWFADEOUT, IMMEDIATE }
	public enum PLAYBACK_STATE { PLAYING, SUSTAINING, STOPPED, STARTING, STOPPING }

	public struct ATTRIBUTES_3D { public Vector3 position; }

	public struct PARAMETER_DESCRIPTION { public string name; public int index; }

	public class ParameterInstance
	{
		internal string name;
		internal int index;
		internal bool valid = true;
		internal float value;
		public RESULT setValue(float v) { if (!valid) return RESULT.ERR_INVALID_HANDLE; value = v; return RESULT.OK; }
		public bool isValid() { return valid; }
		public RESULT getDescription(out PARAMETER_DESCRIPTION description)
		{
			description = new PARAMETER_DESCRIPTION { name = name, index = index };
			return RESULT.OK;
		}
	}

	public class EventInstance
	{
		internal string path;
		internal ParameterInstance[] parameters;
		internal bool released, freed;
		internal float volume = 1;
		internal PLAYBACK_STATE state = PLAYBACK_STATE.STOPPED;
		internal ATTRIBUTES_3D attributes;

		public bool isValid() { return !freed; }
		public RESULT start() { if (freed) return RESULT.ERR_INVALID_HANDLE; state = PLAYBACK_STATE.PLAYING; return RESULT.OK; }
		public RESULT stop(STOP_MODE mode)
		{
			if (freed) return RESULT.ERR_INVALID_HANDLE;
			state = PLAYBACK_STATE.STOPPED;
			if (released) Free();
			return RESULT.OK;
		}
		/// <summary>A playing instance plays on until it is stopped; a stopped one is freed at once.</summary>
		public RESULT release()
		{
			if (freed) return RESULT.ERR_INVALID_HANDLE;
			released = true;
			if (state != PLAYBACK_STATE.PLAYING) Free();
			return RESULT.OK;
		}
		void Free()
		{
			freed = true;
			foreach (ParameterInstance p in parameters) p.valid = false;
		}
		public RESULT getPlaybackState(out PLAYBACK_STATE s) { s = state; return freed ? RESULT.ERR_INVALID_HANDLE : RESULT.OK; }
		public RESULT getVolume(out float v) { v = volume; return RESULT.OK; }
		public RESULT setVolume(float v) { volume = v; return RESULT.OK; }
		public RESULT set3DAttributes(ATTRIBUTES_3D a) { attributes = a; return RESULT.OK; }
		public RESULT getParameterCount(out int count) { count = parameters.Length; return RESULT.OK; }
		public RESULT getParameterByIndex(int index, out ParameterInstance parameter)
		{
			parameter = index >= 0 && index < parameters.Length ? parameters[index] : null;
			return parameter == null ? RESULT.ERR_INVALID_PARAM : RESULT.OK;
		}
	}

	public static class UnityUtil
	{
		public static ATTRIBUTES_3D to3DAttributes(this Vector3 position) { return new ATTRIBUTES_3D { position = position }; }
	}
}

public class FMOD_StudioSystem : MonoBehaviour
{
	static FMOD_StudioSystem system;
	Dictionary<string, string[]> bank;
	internal List<EventInstance> created = new List<EventInstance>();

	/// <summary>Created on first use and kept across loads, as in the integration.</summary>
	public static FMOD_StudioSystem instance
	{
		get
		{
			if (system == null)
			{
				GameObject go = new GameObject("FMOD_StudioSystem");
				system = go.AddComponent<FMOD_StudioSystem>();
				DontDestroyOnLoad(go);
			}
			return system;
		}
	}

	/// <summary>The event at this path of the bank placeholder, or null when the bank has none.</summary>
	public EventInstance GetEvent(string path)
	{
		if (bank == null)
		{
			bank = new Dictionary<string, string[]>();
			foreach (string line in File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "FMODBanks.txt")))
			{
				string[] parts = line.Split('\t');
				if (parts[0].StartsWith("event:/")) bank[parts[0]] = parts.Skip(1).ToArray();
			}
		}
		string[] names;
		if (!bank.TryGetValue(path, out names)) { Debug.LogError("FMOD: event not found: " + path); return null; }
		EventInstance e = new EventInstance { path = path };
		e.parameters = names.Select((n, i) => new ParameterInstance { name = n, index = i }).ToArray();
		created.Add(e);
		return e;
	}
}

public class FMOD_Listener : MonoBehaviour { }
