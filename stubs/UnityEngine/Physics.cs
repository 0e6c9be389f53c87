// Stand-in for Unity's physics (not Unity): a collider is its box bounds in world space; each fixed
// step integrates the rigidbodies and sends trigger and collision messages for overlapping pairs
// where one side has a rigidbody. The collision response is the plainest: a free body is pushed out
// along the shallowest axis and loses its velocity into what it hit, and some along it (friction);
// two free bodies share the push and their velocity along that axis by their masses.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Player.Simulate runs once per fixed step. It first adds forces, gravity and drag to each
	/// free body and moves it. Then it tests every pair of live colliders and records the touching
	/// pairs in a set. A pair's first overlapping step sends Enter, and later steps send Stay
	/// (triggers only). A pair that has left the set sends Exit. Separate and Rub apply the push
	/// and friction before the Enter message goes out.
	/// </summary>
	public enum ForceMode2D { Force, Impulse }

	[System.Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public partial class Component
	{
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
	}

	public partial class GameObject
	{
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>The box in local space; a plain Collider is a unit box.</summary>
		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }
		public Bounds bounds { get { return Physics.WorldBounds(transform, LocalCenter, LocalSize); } }
		internal Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		internal virtual Vector2 LocalCenter { get { return Vector2.zero; } }
		internal virtual Vector2 LocalSize { get { return Vector2.one; } }
		/// <summary>The box in world space, endless in depth.</summary>
		public Bounds bounds
		{
			get
			{
				Bounds b = Physics.WorldBounds(transform, LocalCenter, LocalSize);
				b.SetMinMax(new Vector3(b.min.x, b.min.y, -1e6f), new Vector3(b.max.x, b.max.y, 1e6f));
				return b;
			}
		}
		internal Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 center;
		public Vector2 size = Vector2.one;
		internal override Vector2 LocalCenter { get { return center; } }
		internal override Vector2 LocalSize { get { return size; } }
	}

	/// <summary>What the collision response reads and changes on a 3D or 2D body.</summary>
	internal interface IBody
	{
		Vector3 Velocity { get; set; }
		float Mass { get; }
		bool Free { get; }
	}

	public class Rigidbody : Component, IBody
	{
		public Vector3 velocity;
		public float drag;
		public float mass = 1;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		internal Vector3 force;
		public void AddForce(Vector3 f) { force += f; }
		/// <summary>
		/// Does nothing. A 3D body here never rotates, while Unity's AddTorque spins the body.
		/// </summary>
		public void AddTorque(float x, float y, float z) { }
		Vector3 IBody.Velocity { get { return velocity; } set { velocity = value; } }
		float IBody.Mass { get { return mass; } }
		bool IBody.Free { get { return !isKinematic; } }
	}

	public class Rigidbody2D : Component, IBody
	{
		public Vector2 velocity;
		internal float angularVelocity;
		public float drag;
		public float mass = 1;
		public float gravityScale = 1;
		public bool isKinematic;
		public bool fixedAngle;
		internal Vector2 force;
		internal float torque;
		internal Vector2? moveTo;
		public Vector2 position { get { return transform.position; } }
		public void AddForce(Vector2 f) { AddForce(f, ForceMode2D.Force); }
		public void AddForce(Vector2 f, ForceMode2D mode)
		{
			if (mode == ForceMode2D.Impulse) velocity += f / mass; else force += f;
		}
		public void AddTorque(float t) { torque += t; }
		public void MovePosition(Vector2 p) { moveTo = p; }
		Vector3 IBody.Velocity { get { return velocity; } set { velocity = value; } }
		float IBody.Mass { get { return mass; } }
		bool IBody.Free { get { return !isKinematic; } }
	}

	public class Joint2D : Behaviour { public bool collideConnected; }
	public class AnchoredJoint2D : Joint2D { public Vector2 connectedAnchor; }
	/// <summary>
	/// Constrains nothing in this stub, since no step reads the joint. Unity's slider joint holds
	/// the body to a line.
	/// </summary>
	public class SliderJoint2D : AnchoredJoint2D { }

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		/// <summary>
		/// Always the collider's transform. Unity gives the transform of the attached rigidbody
		/// when there is one.
		/// </summary>
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct ContactPoint2D
	{
		public Vector2 point { get; internal set; }
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 relativeVelocity { get; internal set; }
		public ContactPoint2D[] contacts { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		internal const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<(object, object)> ignored = new HashSet<(object, object)>();

		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
			else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
		}

		internal static Bounds WorldBounds(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 min = Vector3.one * float.MaxValue, max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = t.TransformPoint(center + Vector3.Scale(new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f), size));
				min = new Vector3(Mathf.Min(min.x, corner.x), Mathf.Min(min.y, corner.y), Mathf.Min(min.z, corner.z));
				max = new Vector3(Mathf.Max(max.x, corner.x), Mathf.Max(max.y, corner.y), Mathf.Max(max.z, corner.z));
			}
			Bounds b = new Bounds();
			b.SetMinMax(min, max);
			return b;
		}

		internal static IEnumerable<T> Live<T>() where T : Component
		{
			foreach (GameObject go in Player.objects.ToArray())
			{
				if (!go.inLoop) continue;
				foreach (T c in go.components.OfType<T>().ToArray())
				{
					if (c.destroyed) continue;
					if (c is Collider && !((Collider)(Component)c).enabled) continue;
					if (c is Behaviour && !((Behaviour)(Component)c).enabled) continue;
					yield return c;
				}
			}
		}

		internal static Vector3 Normal(Bounds b, Vector3 p)
		{
			Vector3 d = p - b.center, e = b.size * 0.5f;
			float x = e.x > 0 ? Mathf.Abs(d.x) / e.x : 0, y = e.y > 0 ? Mathf.Abs(d.y) / e.y : 0, z = e.z > 0 ? Mathf.Abs(d.z) / e.z : 0;
			if (x >= y && x >= z) return new Vector3(d.x < 0 ? -1 : 1, 0, 0);
			if (y >= z) return new Vector3(0, d.y < 0 ? -1 : 1, 0);
			return new Vector3(0, 0, d.z < 0 ? -1 : 1);
		}

		public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, float.PositiveInfinity); }
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return RaycastAll(ray, maxDistance, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Live<Collider>())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				float d = b.IntersectRay(ray);
				// As in Unity, a 3D ray does not hit a collider that it starts inside.
				if (d <= 0 || d > maxDistance) continue;
				Vector3 p = ray.GetPoint(d);
				hits.Add(new RaycastHit { collider = c, point = p, distance = d, normal = Normal(b, p) });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
			hitInfo = hits.FirstOrDefault();
			return hits.Length > 0;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Linecast(Vector3 start, Vector3 end)
		{
			return RaycastAll(new Ray(start, end - start), (end - start).magnitude).Length > 0;
		}
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) { return RaycastAll(origin, direction, float.PositiveInfinity, Physics.DefaultRaycastLayers); }
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			Ray ray = new Ray(origin, direction);
			foreach (Collider2D c in Physics.Live<Collider2D>())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				float d = b.IntersectRay(ray);
				if (d < 0 || d > distance) continue;
				Vector3 p = ray.GetPoint(d);
				hits.Add(new RaycastHit2D { collider = c, point = p, distance = d, normal = Physics.Normal(b, p) });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			return RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
		}
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, float.PositiveInfinity, Physics.DefaultRaycastLayers); }
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end)
		{
			return Raycast(start, end - start, (end - start).magnitude, Physics.DefaultRaycastLayers);
		}
	}

	public static partial class Player
	{
		static HashSet<(object, object)> touching = new HashSet<(object, object)>();

		static partial void Simulate()
		{
			float dt = Time.fixedDeltaTime;
			foreach (Rigidbody r in Physics.Live<Rigidbody>())
			{
				if (r.isKinematic) { r.force = Vector3.zero; continue; }
				r.velocity += (r.force / r.mass + (r.useGravity ? Physics.gravity : Vector3.zero)) * dt;
				r.velocity *= 1 / (1 + r.drag * dt);
				r.force = Vector3.zero;
				Vector3 step = r.velocity * dt;
				if ((r.constraints & RigidbodyConstraints.FreezePositionX) != 0) step.x = 0;
				if ((r.constraints & RigidbodyConstraints.FreezePositionY) != 0) step.y = 0;
				if ((r.constraints & RigidbodyConstraints.FreezePositionZ) != 0) step.z = 0;
				r.transform.position += step;
			}
			foreach (Rigidbody2D r in Physics.Live<Rigidbody2D>())
			{
				if (r.moveTo.HasValue) { r.transform.position = new Vector3(r.moveTo.Value.x, r.moveTo.Value.y, r.transform.position.z); r.moveTo = null; }
				if (r.isKinematic) { r.force = Vector2.zero; r.torque = 0; continue; }
				r.velocity += (r.force / r.mass + Physics2D.gravity * r.gravityScale) * dt;
				r.velocity *= 1 / (1 + r.drag * dt);
				r.force = Vector2.zero;
				r.transform.position += (Vector3)(r.velocity * dt);
				if (r.fixedAngle) { r.torque = 0; continue; }
				// Divides torque by mass, where Unity divides it by the body's rotational inertia.
				r.angularVelocity += r.torque / r.mass * Mathf.Rad2Deg * dt;
				r.torque = 0;
				r.transform.Rotate(0, 0, r.angularVelocity * dt);
			}
			HashSet<(object, object)> now = new HashSet<(object, object)>();
			Contacts(Physics.Live<Collider>().ToList(), c => c.bounds, c => c.attachedRigidbody, c => c.isTrigger, now, "", (c, o) => new Collision { collider = o, relativeVelocity = Velocity(o) - Velocity(c) });
			// The single contact point is the other collider's bounds center, not the place where
			// the two touch as in Unity.
			Contacts(Physics.Live<Collider2D>().ToList(), c => c.bounds, c => c.attachedRigidbody, c => c.isTrigger, now, "2D", (c, o) => new Collision2D { collider = o, relativeVelocity = Velocity2D(o) - Velocity2D(c), contacts = new[] { new ContactPoint2D { point = o.bounds.center } } });
			foreach ((object, object) gone in touching.Where(p => !now.Contains(p)).ToArray())
			{
				Component a = (Component)gone.Item1, b = (Component)gone.Item2;
				if (a.destroyed || b.destroyed) continue;
				bool trigger = a is Collider ? ((Collider)a).isTrigger || ((Collider)b).isTrigger : ((Collider2D)a).isTrigger || ((Collider2D)b).isTrigger;
				string suffix = a is Collider ? "" : "2D";
				if (trigger) { Message(a, b, "OnTriggerExit" + suffix, b); Message(b, a, "OnTriggerExit" + suffix, a); }
				else if (a is Collider) { Message(a, b, "OnCollisionExit", new Collision { collider = (Collider)b }); Message(b, a, "OnCollisionExit", new Collision { collider = (Collider)a }); }
				else { Message(a, b, "OnCollisionExit2D", new Collision2D { collider = (Collider2D)b }); Message(b, a, "OnCollisionExit2D", new Collision2D { collider = (Collider2D)a }); }
			}
			touching = now;
		}

		static Vector3 Velocity(Collider c) { Rigidbody r = c.attachedRigidbody; return r == null ? Vector3.zero : r.velocity; }
		static Vector2 Velocity2D(Collider2D c) { Rigidbody2D r = c.attachedRigidbody; return r == null ? Vector2.zero : r.velocity; }

		static void Contacts<C, R>(List<C> all, System.Func<C, Bounds> bounds, System.Func<C, R> body, System.Func<C, bool> trigger,
			HashSet<(object, object)> now, string suffix, System.Func<C, C, object> collision) where C : Component where R : Component, IBody
		{
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					C a = all[i], b = all[j];
					R ra = body(a), rb = body(b);
					// A kinematic body touching a static or kinematic collider gets OnCollision
					// messages here too. Unity sends collision messages only when a non-kinematic
					// body takes part.
					if ((ra == null && rb == null) || ra == rb || Physics.ignored.Contains((a, b))) continue;
					if (a.destroyed || b.destroyed || !bounds(a).Intersects(bounds(b))) continue;
					now.Add((a, b));
					bool first = !touching.Contains((a, b));
					if (trigger(a) || trigger(b))
					{
						string m = (first ? "OnTriggerEnter" : "OnTriggerStay") + suffix;
						Message(a, b, m, b); Message(b, a, m, a);
					}
					else
					{
						// As in Unity, the message comes after the response, with the velocities of the impact.
						object ab = first ? collision(a, b) : null, ba = first ? collision(b, a) : null;
						Separate(ra, rb, bounds(a), bounds(b));
						// Only Enter is sent while colliders stay touching. Unlike Unity,
						// OnCollisionStay and OnCollisionStay2D never come.
						if (first) { Message(a, b, "OnCollisionEnter" + suffix, ab); Message(b, a, "OnCollisionEnter" + suffix, ba); }
					}
				}
			}
		}

		/// <summary>
		/// Pushes the free bodies out along the shallowest axis of the overlap, leaving a sliver so that
		/// the contact goes on, and takes away the velocity with which they close in.
		/// </summary>
		static void Separate<R>(R ra, R rb, Bounds a, Bounds b) where R : Component, IBody
		{
			bool freeA = ra != null && ra.Free, freeB = rb != null && rb.Free;
			if (!freeA && !freeB) return;
			int axis = 0;
			float depth = float.MaxValue;
			for (int k = 0; k < 3; k++)
			{
				float d = Mathf.Min(a.max[k] - b.min[k], b.max[k] - a.min[k]);
				if (d < depth) { depth = d; axis = k; }
			}
			Vector3 n = Vector3.zero;
			n[axis] = a.center[axis] < b.center[axis] ? -1 : 1;
			float shareA = !freeB ? 1 : !freeA ? 0 : rb.Mass / (ra.Mass + rb.Mass);
			Vector3 push = n * Mathf.Max(0, depth - 0.001f);
			if (freeA) ra.transform.position += push * shareA;
			if (freeB) rb.transform.position -= push * (1 - shareA);
			float va = freeA ? Vector3.Dot(ra.Velocity, n) : 0, vb = freeB ? Vector3.Dot(rb.Velocity, n) : 0;
			if (va >= vb) return;
			float v = freeA && freeB ? va * (1 - shareA) + vb * shareA : 0;
			if (freeA) ra.Velocity = Rub(ra.Velocity + n * (v - va), n, v - va);
			if (freeB) rb.Velocity = Rub(rb.Velocity + n * (v - vb), n, v - vb);
		}

		/// <summary>Friction: the velocity along the surface loses 0.6 of what the contact took across it.</summary>
		static Vector3 Rub(Vector3 velocity, Vector3 n, float taken)
		{
			Vector3 along = velocity - n * Vector3.Dot(velocity, n);
			float m = along.magnitude;
			return m <= 0 ? velocity : velocity - along * Mathf.Min(1, 0.6f * Mathf.Abs(taken) / m);
		}

		/// <summary>Sent to the scripts of the collider's object and of its rigidbody's, as Unity does.</summary>
		static void Message(Component self, Component other, string message, object arg)
		{
			Component body = self is Collider ? (Component)((Collider)self).attachedRigidbody : ((Collider2D)self).attachedRigidbody;
			List<GameObject> targets = new List<GameObject> { self.gameObject };
			if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
			foreach (GameObject go in targets)
			{
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
				{
					if (!mb.destroyed && !other.destroyed) Send(mb, message, arg);
				}
			}
		}
	}
}
