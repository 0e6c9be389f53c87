// Stand-in for Unity's rendering, animation and effects (not Unity): they keep their state and draw
// nothing. Textures hold real pixels; animations and animators keep the state they were set to;
// a particle system plays or not, from when its object wakes if it plays on awake; a navigation
// agent moves straight to its destination.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Component
	{
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Does nothing here, unlike Unity, which loads all shaders up front.
		/// </summary>
		public static void WarmupAllShaders() { }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { base.width = width; base.height = height; pixels = new Color[width * height]; }
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
		/// <summary>
		/// Coordinates past the right or top edge are clamped to it. Negative coordinates are not
		/// handled here, whereas Unity clamps or repeats them by wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y) { return pixels[Mathf.Min(y, height - 1) * width + Mathf.Min(x, width - 1)]; }
		/// <summary>
		/// Does nothing here, whereas Unity uploads the pixel changes to the GPU.
		/// </summary>
		public void Apply() { }
		internal override Object CloneAsset() { Texture2D t = (Texture2D)base.CloneAsset(); t.pixels = (Color[])pixels.Clone(); return t; }
	}

	public class Sprite : Object { }

	public class Material : Object
	{
		Dictionary<string, object> properties = new Dictionary<string, object>();
		public int renderQueue;
		public Material() { }
		public Material(Material source) { properties = new Dictionary<string, object>(source.properties); renderQueue = source.renderQueue; name = source.name; }
		public Texture mainTexture { get { return Get<Texture>("_MainTex"); } set { properties["_MainTex"] = value; } }
		public Vector2 mainTextureOffset { get { return Get<Vector2>("_MainTex_Offset"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return Get<Vector2>("_MainTex_Scale"); } set { properties["_MainTex_Scale"] = value; } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string property, Color value) { properties[property] = value; }
		public Color GetColor(string property) { return properties.ContainsKey(property) ? Get<Color>(property) : Color.white; }
		public void SetFloat(string property, float value) { properties[property] = value; }
		public float GetFloat(string property) { return Get<float>(property); }
		public void SetTextureOffset(string property, Vector2 offset) { properties[property + "_Offset"] = offset; }
		T Get<T>(string property) { object v; return properties.TryGetValue(property, out v) && v is T ? (T)v : default(T); }
		internal override Object CloneAsset() { return new Material(this); }
	}

	public class Renderer : Component
	{
		Material shared;
		bool ownMaterial, visible;
		public bool enabled = true;
		/// <summary>Like Unity, the first read gives this renderer its own copy of the material.</summary>
		public Material material
		{
			get
			{
				if (!ownMaterial) { shared = shared == null ? new Material() : new Material(shared); ownMaterial = true; }
				return shared;
			}
			set { shared = value; ownMaterial = false; }
		}
		public Material sharedMaterial { get { return shared; } set { shared = value; ownMaterial = false; } }
		public Material[] sharedMaterials { get { return shared == null ? new Material[0] : new[] { shared }; } }
		public Bounds bounds { get { return Physics.WorldBounds(transform, Vector3.zero, Vector3.one); } }

		/// <summary>Inside the main camera's view.</summary>
		public bool isVisible
		{
			get
			{
				Camera cam = Camera.main;
				if (!enabled || cam == null || !gameObject.activeInHierarchy) return false;
				Vector3 v = cam.WorldToViewportPoint(transform.position);
				// Only the transform's position seen by Camera.main counts here, whereas Unity
				// judges the renderer's bounds against any camera.
				return v.z > 0 && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
			}
		}

		internal void CheckVisible()
		{
			bool now = isVisible;
			if (now == visible) return;
			visible = now;
			foreach (MonoBehaviour mb in gameObject.components.OfType<MonoBehaviour>().ToArray())
			{
				Player.Send(mb, now ? "OnBecameVisible" : "OnBecameInvisible");
			}
		}
	}

	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }
	public class TrailRenderer : Renderer { public float time = 5; }
	public class LineRenderer : Renderer
	{
		internal Vector3[] positions = new Vector3[2];
		public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class TextMesh : Component { public string text; }
	public class Projector : Behaviour { public float fieldOfView = 60; }

	public class Mesh : Object
	{
		public Color[] colors;
		internal List<Mesh> combined = new List<Mesh>();
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			// Only records which meshes were given, ignoring both flags and each instance's
			// matrix, whereas Unity builds the combined geometry.
			combined = combine.Select(c => c.mesh).ToList();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public Matrix4x4 transform { get; set; }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>Like Unity, the first read gives this filter its own mesh.</summary>
		public Mesh mesh
		{
			// Returns the shared mesh itself and creates one only when none is set, whereas Unity
			// hands back a copy of a shared mesh.
			get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; }
			set { sharedMesh = value; }
		}
	}

	public class AnimationClip : Object
	{
		public float length { get; internal set; }
	}

	public class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; internal set; }
	}

	public class Animation : Behaviour
	{
		internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		internal string playing;
		float started;

		public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }
		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { clip = clip, name = newName }; }
		public bool Play() { return clip != null && Play(states.FirstOrDefault(s => s.Value.clip == clip).Key ?? clip.name); }
		public bool Play(string name)
		{
			if (!states.ContainsKey(name) && (clip == null || clip.name != name)) return false;
			playing = name;
			started = Time.time;
			return true;
		}
		public void CrossFade(string name) { Play(name); }
		/// <summary>
		/// Switches at once and ignores fadeLength, whereas Unity blends over that time.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Stop() { playing = null; }
		public bool isPlaying
		{
			get
			{
				if (playing == null) return false;
				AnimationClip c = this[playing] != null ? this[playing].clip : clip;
				return Time.time - started < c.length;
			}
		}
		internal override Object CloneAsset() { Animation a = (Animation)base.CloneAsset(); a.states = new Dictionary<string, AnimationState>(states); return a; }
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		/// <summary>Straight lines between the keys.</summary>
		public float Evaluate(float time)
		{
			if (keys == null || keys.Length == 0) return 0;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				if (time <= keys[i].time) return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			}
			return keys[keys.Length - 1].value;
		}
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class Avatar : Object { }

	public struct AnimatorStateInfo
	{
		internal string name;
		public float length { get; internal set; }
		public bool IsName(string stateName) { return name == stateName || (name != null && name.EndsWith("." + stateName)); }
	}

	public class Animator : Behaviour
	{
		internal Dictionary<string, object> parameters = new Dictionary<string, object>();
		internal List<string> triggers = new List<string>();
		internal string state;
		internal Dictionary<string, float> lengths = new Dictionary<string, float>();
		static Dictionary<int, string> hashedNames = new Dictionary<int, string>();
		/// <summary>
		/// Uses string.GetHashCode, so the ids differ from the ones Unity's StringToHash gives.
		/// </summary>
		public static int StringToHash(string name) { int hash = name.GetHashCode(); hashedNames[hash] = name; return hash; }
		public void Play(string stateName) { state = stateName; }
		/// <summary>
		/// Switches state at once and ignores transitionDuration, whereas Unity blends over it.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			float length;
			lengths.TryGetValue(state ?? "", out length);
			return new AnimatorStateInfo { name = state, length = length };
		}
		/// <summary>
		/// Triggers only pile up here, whereas Unity clears a trigger once a transition uses it.
		/// </summary>
		public void SetTrigger(string name) { triggers.Add(name); }
		public void SetTrigger(int id) { string name; triggers.Add(hashedNames.TryGetValue(id, out name) ? name : id.ToString()); }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) ? (float)v : 0; }
		internal override Object CloneAsset()
		{
			Animator a = (Animator)base.CloneAsset();
			a.parameters = new Dictionary<string, object>(parameters);
			a.triggers = new List<string>();
			return a;
		}
	}

	public enum ParticleSystemSimulationSpace { Local, World }

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position { get; set; }
			public Vector3 velocity { get; set; }
		}

		Particle[] particles = new Particle[0];
		public bool loop = true;
		public bool playOnAwake = true;
		public float startSize = 1;
		public float startSpeed = 5;
		public Color startColor = Color.white;
		public int maxParticles = 1000;
		public ParticleSystemSimulationSpace simulationSpace;
		public bool isPlaying { get; private set; }
		public int particleCount { get { return particles.Length; } }

		/// <summary>
		/// Playing emits nothing here, so particleCount changes only through SetParticles, whereas
		/// Unity spawns particles.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public int GetParticles(Particle[] buffer)
		{
			int n = Mathf.Min(buffer.Length, particles.Length);
			System.Array.Copy(particles, buffer, n);
			return n;
		}
		public void SetParticles(Particle[] buffer, int size) { particles = buffer.Take(size).ToArray(); }
		internal override void Activate() { if (playOnAwake) isPlaying = true; }
	}

	public class NavMeshAgent : Behaviour
	{
		public Vector3 destination;
		public float speed = 3.5f;
		public bool updateRotation = true;
		public int walkableMask = -1;
		internal void Move()
		{
			Vector3 p = transform.position;
			transform.position = Vector3.MoveTowards(p, destination, speed * Time.deltaTime);
			if (updateRotation && (destination - p).sqrMagnitude > 1e-6f) transform.LookAt(destination);
		}
	}

	public static partial class Player
	{
		/// <summary>The host's view of what the game set on an animator and an animation.</summary>
		public static bool WasTriggered(Animator animator, string trigger) { return animator.triggers.Contains(trigger); }
		public static object AnimatorParameter(Animator animator, string name) { object v; return animator.parameters.TryGetValue(name, out v) ? v : null; }
		public static string AnimatorState(Animator animator) { return animator.state; }
		/// <summary>Missing art: a state of the animator's controller, with its length.</summary>
		public static void AddState(Animator animator, string state, float length) { animator.lengths[state] = length; }
		public static string PlayingAnimation(Animation animation) { return animation.isPlaying ? animation.playing : null; }
		/// <summary>Missing art: a blank clip with a length.</summary>
		public static AnimationClip Clip(string name, float length) { return new AnimationClip { name = name, length = length }; }

		static partial void Render()
		{
			foreach (NavMeshAgent agent in Physics.Live<NavMeshAgent>()) agent.Move();
			foreach (Renderer r in Physics.Live<Renderer>().ToArray()) r.CheckVisible();
		}
	}
}
