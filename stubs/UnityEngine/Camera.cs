// Stand-in for Unity's Camera, GUI and Gizmos (not Unity): real camera math, orthographic and
// perspective; GUI buttons answer the host's clicks; nothing is drawn.
using System.Linq;

namespace UnityEngine
{
	public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }

	public partial class Component
	{
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public DepthTextureMode depthTextureMode;
		/// <summary>The layers it renders.</summary>
		public int cullingMask = -1;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Physics.Live<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
		}

		float aspect { get { return (float)Screen.width / Screen.height; } }
		float HalfHeight(float depth) { return orthographic ? orthographicSize : (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depth; }

		/// <summary>x and y in 0..1 across the view, z the distance in front of the camera.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = HalfHeight(v.z), w = h * aspect;
			Vector3 local = new Vector3((v.x * 2 - 1) * w, (v.y * 2 - 1) * h, v.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(local.z), w = h * aspect;
			if (h == 0) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(local.x / w * 0.5f + 0.5f, local.y / h * 0.5f + 0.5f, local.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z)); }
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			if (orthographic) return new Ray(near, transform.forward);
			return new Ray(near, ScreenToWorldPoint(new Vector3(s.x, s.y, 1)) - transform.position);
		}
	}

	public class GUIContent
	{
		internal string text;
		public GUIContent(string text) { this.text = text; }
	}

	public static class GUI
	{
		/// <summary>True when the host's click lands inside the rect (GUI y runs down from the top).</summary>
		public static bool Button(Rect position, string text)
		{
			Vector3 m = Input.mousePosition;
			return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(m.x, Screen.height - m.y));
		}
	}

	public static class GUILayout
	{
		static int frame = -1, count;
		/// <summary>Buttons stack down from the top left corner, 200 by 20 each.</summary>
		public static bool Button(GUIContent content)
		{
			if (frame != Time.frameCount) { frame = Time.frameCount; count = 0; }
			return GUI.Button(new Rect(0, 22 * count++, 200, 20), content.text);
		}
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
