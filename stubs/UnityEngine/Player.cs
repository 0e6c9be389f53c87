// Stand-in for the Unity player (not Unity): the host's part. It steps frames through Unity's
// message order, resets the world between runs, builds levels from the builders the host registers
// (the part scene files play), holds the Resources assets (the part prefabs play) and the mouse,
// touch and key state that Input reports. Nothing in the game calls it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Player
	{
		/// <summary>
		/// Step is the clock. Each frame it drains the Invoke, coroutine and Destroy queues whose
		/// times have come and runs as many fixed steps as the stored time holds. Only at the
		/// frame's end does it build a level that LoadLevel asked for. Reset empties every such
		/// queue and the shared state between runs, the physics contact set included.
		/// </summary>
		internal class Invocation { public MonoBehaviour target; public string method; public float time; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
		static string pendingLevel;
		static float fixedTime;

		/// <summary>What the outside stand-ins run each frame after Update (tweens), and what they reset.</summary>
		internal static List<Action> tickers = new List<Action>();
		internal static List<Action> resetters = new List<Action>();

		/// <summary>Exceptions thrown by the game's messages: Unity logs them and goes on, and so does this.</summary>
		public static readonly List<Exception> exceptions = new List<Exception>();

		/// <summary>Empties the world: objects, levels, assets, time, input, saved prefs; seeds Random.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear();
			levels.Clear(); resources.Clear(); exceptions.Clear();
			pendingLevel = null; fixedTime = 0; touching.Clear(); Physics.ignored.Clear();
			Time.Reset(); InputState.Reset(); PlayerPrefs.DeleteAll(); Random.InitState(0);
			Application.loadedLevelName = ""; Application.loadedLevel = 0;
			foreach (Action reset in resetters) reset();
		}

		/// <summary>A level, built by the host as its scene file would build it.</summary>
		public static void AddLevel(string name, Action build) { levels[name] = build; }

		/// <summary>Loads a level at once, as the player does with the first scene.</summary>
		public static void StartLevel(string name) { pendingLevel = name; LoadPendingLevel(); }

		/// <summary>An asset that Resources.Load finds under this path.</summary>
		public static void AddResource(string path, Object asset) { resources[path] = Asset(asset); }

		/// <summary>Takes an object out of the scene and makes it an asset, as a prefab is.</summary>
		public static T Asset<T>(T asset) where T : Object
		{
			GameObject go = asset is Component ? ((Component)(Object)asset).gameObject : asset as GameObject;
			if (go != null)
			{
				foreach (Transform t in go.transform.Tree())
				{
					t.gameObject.isAsset = true;
					objects.Remove(t.gameObject);
				}
			}
			return asset;
		}

		internal static Object Resource(string path)
		{
			Object o;
			return resources.TryGetValue(path, out o) ? o : null;
		}

		public static void Run(int frames, float deltaTime = 1 / 60f)
		{
			for (int i = 0; i < frames; i++) Step(deltaTime);
		}

		/// <summary>Runs frames until the condition holds; false when it never did within the frames.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames = 2000, float deltaTime = 1 / 60f)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				Step(deltaTime);
			}
			return condition();
		}

		/// <summary>One frame, in Unity's order.</summary>
		public static void Step(float deltaTime = 1 / 60f)
		{
			Time.Advance(deltaTime);
			ForEachBehaviour(StartOnce);
			fixedTime += Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime * 0.999f)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				SendAll("FixedUpdate");
				Simulate();
				Time.inFixedStep = false;
			}
			SendAll("Update");
			RunInvokes();
			RunCoroutines(false);
			foreach (Action tick in tickers.ToArray()) tick();
			SendAll("LateUpdate");
			Render();
			SendAll("OnGUI");
			RunCoroutines(true);
			RunDestroys();
			LoadPendingLevel();
			InputState.EndFrame();
		}

		static partial void Simulate();
		static partial void Render();

		static void ForEachBehaviour(Action<MonoBehaviour> action)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.inLoop) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.isEnabled && !mb.destroyed && go.inLoop) action(mb);
				}
			}
		}

		static void StartOnce(MonoBehaviour mb)
		{
			if (mb.started) return;
			mb.started = true;
			Send(mb, "Start");
		}

		internal static void SendAll(string message, params object[] args)
		{
			ForEachBehaviour(mb => { StartOnce(mb); if (!mb.destroyed) Send(mb, message, args); });
		}

		/// <summary>Calls a Unity message by reflection, the most derived declaration first; the host
		/// raises animation events with it.</summary>
		public static bool Send(Object target, string message, params object[] args)
		{
			Type type = target.GetType();
			(Type, string, int) key = (type, message, args.Length);
			MethodInfo method;
			if (!messages.TryGetValue(key, out method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						int n = m.GetParameters().Length;
						if (m.Name == message && (n == args.Length || n == 0)) { method = m; if (n == args.Length) break; }
					}
				}
				messages[key] = method;
			}
			if (method == null) return false;
			try { method.Invoke(target, method.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return true;
		}

		internal static void Report(Exception e)
		{
			exceptions.Add(e);
			Console.WriteLine("Exception: " + e);
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToArray())
			{
				if (!invokes.Remove(i) || i.target.destroyed) continue;
				if (!Send(i.target, i.method)) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!coroutines.Contains(c)) continue;
				if (c.owner.destroyed || !c.owner.go.inLoop) { coroutines.Remove(c); continue; }
				if (c.Ready(endOfFrame)) c.Step();
			}
		}

		internal static void ScheduleDestroy(Object obj, float time) { destroys.Add(new KeyValuePair<Object, float>(obj, time)); }

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= Time.time).ToArray())
			{
				destroys.Remove(d);
				if (!d.Key.destroyed) d.Key.DestroyNow();
			}
		}

		internal static void LoadLevel(string name) { pendingLevel = name; }

		static void LoadPendingLevel()
		{
			if (pendingLevel == null) return;
			string name = pendingLevel;
			pendingLevel = null;
			Action build;
			if (!levels.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.ToArray().Reverse())
			{
				if (go.transform.parent == null && !go.keptOnLoad && !go.destroyed) go.DestroyNow();
			}
			destroys.RemoveAll(d => d.Key.destroyed);
			Application.loadedLevelName = name;
			Application.loadedLevel = levels.Keys.ToList().IndexOf(name);
			build();
			SendAll("OnLevelWasLoaded", Application.loadedLevel);
		}
	}

	public static class Time
	{
		static float frameDelta;
		internal static bool inFixedStep;
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
		/// <summary>
		/// The raw scaled frame time, not smoothed over frames as in Unity.
		/// </summary>
		public static float smoothDeltaTime { get { return frameDelta; } }

		internal static void Advance(float dt)
		{
			frameDelta = dt * timeScale;
			time += frameDelta;
			// Advances by the frame times passed to Step, not by the wall clock as in Unity.
			realtimeSinceStartup += dt;
			frameCount++;
		}
		internal static void Reset() { time = 0; realtimeSinceStartup = 0; frameCount = 0; frameDelta = 0; timeScale = 1; fixedDeltaTime = 0.02f; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	/// <summary>An in-memory store.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>
		/// Writes nothing: values live only in memory and Reset clears them, where Unity's Save
		/// writes them to disk.
		/// </summary>
		public static void Save() { }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Player.Resource(path); }
		public static Object Load(string path, Type type)
		{
			Object o = Player.Resource(path);
			if (o is GameObject && typeof(Component).IsAssignableFrom(type)) return ((GameObject)o).GetComponent(type);
			return type.IsInstanceOfType(o) ? o : null;
		}
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// Always LinuxPlayer, whatever the host, where Unity reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>
		/// Nothing reads this, since the host's Step calls set the frame pace. Unity caps the frame
		/// rate with it.
		/// </summary>
		public static int targetFrameRate = -1;
		public static string loadedLevelName { get; internal set; }
		internal static int loadedLevel { get; set; }
		public static void LoadLevel(string name) { Player.LoadLevel(name); }
	}

	public class WWW
	{
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	public class PropertyAttribute : Attribute { }
	public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
	public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
	public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
	public class ExecuteInEditMode : Attribute { }
	public class SelectionBaseAttribute : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}
