// Stand-in for Unity's object model (not Unity): Object, GameObject, Component, Behaviour and
// MonoBehaviour, with activation, destruction, cloning and the messages of the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) { return IsNull(a) && IsNull(b); }
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Player.ScheduleDestroy(obj, Time.time + t); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) obj.DestroyNow(); }
		internal virtual void DestroyNow() { destroyed = true; }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
			if (go != null) { go.transform.root.gameObject.keptOnLoad = true; }
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Player.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (typeof(T) == typeof(GameObject)) { found.Add(go as T); continue; }
				foreach (Component c in go.components) { if (c is T && !c.destroyed) found.Add(c as T); }
			}
			return found.ToArray();
		}

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }

		/// <summary>A copy of an asset that is not in a scene (Material, Mesh and the like).</summary>
		internal virtual Object CloneAsset() { return (Object)MemberwiseClone(); }
	}

	public partial class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool self = true, keptOnLoad, isAsset;
		public int layer;
		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which rejects a tag that the
		/// project's tag list does not define.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			Transform t = new Transform();
			t.go = this;
			components.Add(t);
			if (inScene) { Player.objects.Add(this); }
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy
		{
			get { Transform p = transform.parent; return self && (p == null || p.gameObject.activeInHierarchy); }
		}
		internal bool inLoop { get { return !isAsset && !destroyed && activeInHierarchy; } }

		public void SetActive(bool value)
		{
			if (self != value) ChangeActive(() => self = value);
		}

		/// <summary>Makes a change, then wakes or sends OnDisable to what it made active or inactive.</summary>
		internal void ChangeActive(Action change)
		{
			List<GameObject> tree = transform.Tree().Select(t => t.gameObject).ToList();
			bool[] before = tree.Select(g => g.inLoop).ToArray();
			change();
			for (int i = 0; i < tree.Count; i++)
			{
				if (tree[i].inLoop == before[i]) continue;
				foreach (Component c in tree[i].components.ToArray())
				{
					if (!before[i]) c.Activate(); else c.Deactivate();
				}
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (r.type != null && !r.type.IsAbstract && GetComponent(r.type) == null) AddComponent(r.type);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (inLoop) c.Activate();
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(c => !(c as Component).destroyed); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return transform.Tree().Where(t => includeInactive || t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.components.OfType<T>()).Where(c => !(c as Component).destroyed).ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null && t.gameObject.activeInHierarchy) return c;
			}
			return default(T);
		}
		public T[] GetComponents<T>() { return components.OfType<T>().Where(c => !(c as Component).destroyed).ToArray(); }

		internal override void DestroyNow()
		{
			if (destroyed) return;
			foreach (Transform child in transform.children.ToArray()) { child.gameObject.DestroyNow(); }
			Component.Remove(components.Where(c => !(c is Transform)).ToArray());
			transform.SetParentRaw(null);
			transform.destroyed = true;
			destroyed = true;
			Player.objects.Remove(this);
		}
	}

	public partial class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }

		/// <summary>Its object became active in the scene, or stopped being so.</summary>
		internal virtual void Activate() { }
		internal virtual void Deactivate() { }
		/// <summary>OnDisable, then OnDestroy while the others can still be found, then gone.</summary>
		internal static void Remove(Component[] own)
		{
			foreach (Behaviour b in own.OfType<Behaviour>()) b.Deactivate();
			foreach (MonoBehaviour m in own.OfType<MonoBehaviour>()) { if (m.awoken) Player.Send(m, "OnDestroy"); }
			foreach (Component c in own) { c.destroyed = true; c.go.components.Remove(c); }
		}
		internal override void DestroyNow()
		{
			// Destroying a Transform in this stub destroys its whole GameObject, unlike Unity,
			// which refuses to destroy a Transform and logs an error instead.
			if (this is Transform) { go.DestroyNow(); return; }
			if (!destroyed) Remove(new[] { this });
		}
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		internal bool awoken, isActive;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (!go.inLoop || !awoken) return;
				if (value) { isActive = true; Player.Send(this, "OnEnable"); }
				else { isActive = false; Player.Send(this, "OnDisable"); }
			}
		}

		/// <summary>The object became active in the scene: Awake once, then OnEnable.</summary>
		internal override void Activate()
		{
			if (!awoken) { awoken = true; Player.Send(this, "Awake"); }
			if (isEnabled && !destroyed && go.inLoop && !isActive) { isActive = true; Player.Send(this, "OnEnable"); }
		}
		internal override void Deactivate()
		{
			if (isActive) { isActive = false; Player.Send(this, "OnDisable"); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { Player.invokes.Add(new Player.Invocation { target = this, method = methodName, time = Time.time + time }); }
		public void CancelInvoke() { Player.invokes.RemoveAll(i => i.target == this); }
		public void CancelInvoke(string methodName) { Player.invokes.RemoveAll(i => i.target == this && i.method == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// Starts the coroutine and runs it to the first yield even when the object is
			// inactive, unlike Unity, which refuses to start a coroutine on an inactive object and
			// logs an error.
			Coroutine c = new Coroutine(this, routine);
			Player.coroutines.Add(c);
			c.Step();
			return c;
		}
		public void StopCoroutine(IEnumerator routine) { Player.coroutines.RemoveAll(c => c.owner == this && c.root == routine); }
		public void StopAllCoroutines() { Player.coroutines.RemoveAll(c => c.owner == this); }

		internal override void Deactivate()
		{
			base.Deactivate();
			if (!go.inLoop || destroyed) StopAllCoroutines();
		}
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class WaitForEndOfFrame : YieldInstruction { }

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waiting;
		internal float resumeTime;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; root = routine; stack.Push(routine); }

		/// <summary>Runs until the next yield; a nested routine runs at once.</summary>
		internal void Step()
		{
			waiting = null;
			while (stack.Count > 0)
			{
				bool more;
				try { more = stack.Peek().MoveNext(); }
				catch (Exception e) { Player.Report(e); more = false; stack.Clear(); break; }
				if (!more) { stack.Pop(); continue; }
				object y = stack.Peek().Current;
				if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
				waiting = y;
				if (y is WaitForSeconds) resumeTime = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
			done = true;
			Player.coroutines.Remove(this);
		}

		/// <summary>True when what it waits for has come, in this phase of the frame.</summary>
		internal bool Ready(bool endOfFrame)
		{
			if (waiting is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (waiting is WaitForSeconds) return Time.time >= resumeTime;
			if (waiting is Coroutine) return ((Coroutine)waiting).done;
			return true;
		}
	}

	/// <summary>Instantiate: copies a GameObject tree, remapping references inside it.</summary>
	static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (source == null) { return original.CloneAsset(); }
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<object, object> pair in map.ToArray())
			{
				if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			copy.name = source.name + "(Clone)";
			Transform t = copy.transform;
			t.position = source.transform.position;
			t.rotation = source.transform.rotation;
			if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
			foreach (Transform n in t.Tree().ToArray())
			{
				if (!n.gameObject.inLoop) continue;
				foreach (Component c in n.gameObject.components.ToArray()) { c.Activate(); }
			}
			return original is Component ? map[original] as Object : copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name, true);
			map[source] = copy;
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.self = source.self;
			Transform st = source.transform, ct = copy.transform;
			ct.localPosition = st.localPosition; ct.localRotation = st.localRotation; ct.localScale = st.localScale;
			map[st] = ct;
			if (parent != null) ct.SetParentRaw(parent);
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = c.GetType().Assembly == typeof(Object).Assembly ? (Component)c.CloneAsset() : (Component)Activator.CreateInstance(c.GetType(), true);
				if (n is Behaviour) { ((Behaviour)n).awoken = false; ((Behaviour)n).isActive = false; ((Behaviour)n).isEnabled = ((Behaviour)c).isEnabled; }
				if (n is MonoBehaviour) ((MonoBehaviour)n).started = false;
				n.go = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in st.children) { CopyTree(child.gameObject, ct, map); }
			return copy;
		}

		/// <summary>Game scripts get their serialized fields; engine components keep their own copy
		/// and only have references into the copied tree remapped.</summary>
		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			if (from is Transform) return;
			bool engine = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				if (t.Assembly == typeof(Object).Assembly && !engine) break;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(from), mapped;
					if (engine) { if (value != null && !f.FieldType.IsValueType && map.TryGetValue(value, out mapped)) f.SetValue(to, mapped); }
					else if (Serialized(f)) { f.SetValue(to, Remap(value, map)); }
				}
			}
		}

		static bool Serialized(FieldInfo f)
		{
			if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || f.IsLiteral || !Serializable(f.FieldType)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.Assembly == typeof(object).Assembly || typeof(Delegate).IsAssignableFrom(t)) return false;
			// A struct of the game's own qualifies in this stub with or without [Serializable],
			// unlike Unity, which serializes such a struct, and so copies it on Instantiate, only
			// when it carries that attribute.
			return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			object mapped;
			if (map.TryGetValue(value, out mapped)) return mapped;
			if (value is Object || value is string || value.GetType().IsValueType) return value;
			if (value is Array)
			{
				Array a = (Array)((Array)value).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
				return a;
			}
			if (value is IList)
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object o in (IList)value) list.Add(Remap(o, map));
				return list;
			}
			Type type = value.GetType();
			object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (Serialized(f)) f.SetValue(copy, Remap(f.GetValue(value), map));
			}
			return copy;
		}
	}
}
