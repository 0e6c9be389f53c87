// Stand-in for Unity's Input and Screen (not Unity): they report what the host set through Player.
// As on a phone, the first touch is the mouse too, and the mouse axes are its movement.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Space = 32, Escape = 27, F1 = 282, F2, F3, F4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static partial class Player
	{
		static Vector3 mouse, mouseBefore;
		static bool[] buttons = new bool[3], buttonsBefore = new bool[3];
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
		static Touch[] touches = new Touch[0];
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get { return mouse; } set { mouse = value; } }
		public static void SetMouseButton(int button, bool down) { buttons[button] = down; }
		public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		public static void SetAxis(string axis, float value) { axes[axis] = value; }
		/// <summary>The touches of the next frames, phases as the host gives them. The first one moves
		/// the mouse and holds its button 0, released when the touch ends or the touches are gone.</summary>
		public static void SetTouches(params Touch[] current)
		{
			if (current.Length > 0)
			{
				mouse = current[0].position;
				buttons[0] = current[0].phase != TouchPhase.Ended && current[0].phase != TouchPhase.Canceled;
			}
			else if (touches.Length > 0) buttons[0] = false;
			touches = current;
		}
		public static Touch Finger(int fingerId, Vector2 position, TouchPhase phase) { return new Touch { fingerId = fingerId, position = position, phase = phase }; }

		internal static class InputState
		{
			internal static Vector3 Mouse { get { return mouse; } }
			internal static bool Button(int b, bool before) { return before ? buttonsBefore[b] : buttons[b]; }
			internal static bool Key(KeyCode k, bool before) { return before ? keysBefore.Contains(k) : keys.Contains(k); }
			internal static Touch[] Touches { get { return touches; } }
			/// <summary>"Mouse X" and "Mouse Y" are the mouse's movement since the last frame, at Unity's
			/// default sensitivity of 0.1 a pixel; other axes are what the host set.</summary>
			internal static float Axis(string a)
			{
				if (a == "Mouse X") return (mouse.x - mouseBefore.x) * 0.1f;
				if (a == "Mouse Y") return (mouse.y - mouseBefore.y) * 0.1f;
				float v;
				return axes.TryGetValue(a, out v) ? v : 0;
			}
			internal static void EndFrame()
			{
				buttonsBefore = (bool[])buttons.Clone();
				mouseBefore = mouse;
				keysBefore = new HashSet<KeyCode>(keys);
			}
			internal static void Reset()
			{
				mouse = mouseBefore = Vector3.zero; buttons = new bool[3]; buttonsBefore = new bool[3];
				keys.Clear(); keysBefore.Clear(); touches = new Touch[0]; axes.Clear();
				Screen.width = 1024; Screen.height = 768;
			}
		}
	}

	public static class Input
	{
		public static bool multiTouchEnabled = true;
		public static Vector3 mousePosition { get { return Player.InputState.Mouse; } }
		public static bool GetMouseButton(int button) { return Player.InputState.Button(button, false); }
		public static bool GetMouseButtonDown(int button) { return GetMouseButton(button) && !Player.InputState.Button(button, true); }
		public static bool GetMouseButtonUp(int button) { return !GetMouseButton(button) && Player.InputState.Button(button, true); }
		static bool GetKey(KeyCode key) { return Player.InputState.Key(key, false); }
		public static bool GetKeyDown(KeyCode key) { return GetKey(key) && !Player.InputState.Key(key, true); }
		public static float GetAxis(string axisName) { return Player.InputState.Axis(axisName); }
		public static Touch[] touches { get { return (Touch[])Player.InputState.Touches.Clone(); } }
		public static int touchCount { get { return Player.InputState.Touches.Length; } }
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}
}
