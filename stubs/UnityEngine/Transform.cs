// Stand-in for Unity's Transform (not Unity): the parent/child tree with local and world
// position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal IEnumerable<Transform> Tree()
		{
			yield return this;
			foreach (Transform c in children.ToArray())
				foreach (Transform t in c.Tree()) yield return t;
		}

		internal void SetParentRaw(Transform p)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
		}

		/// <summary>Setting the parent keeps the world position, rotation and scale, as in Unity, and
		/// tells the awake scripts below it.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				gameObject.ChangeActive(() => SetParentRaw(value));
				position = p; rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				foreach (Transform t in Tree())
					foreach (MonoBehaviour m in t.gameObject.GetComponents<MonoBehaviour>()) { if (m.awoken) Player.Send(m, "OnTransformParentChanged"); }
			}
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		/// <summary>
		/// This is internal here, whereas Unity exposes lossyScale as a public read-only property.
		/// </summary>
		internal Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value, Vector3.up); } }
		public Vector3 right
		{
			get { return rotation * Vector3.right; }
			set { rotation = FromTo(Vector3.right, value); }
		}
		/// <summary>
		/// Can only be read here, whereas Unity also lets up be set.
		/// </summary>
		public Vector3 up { get { return rotation * Vector3.up; } }

		static Quaternion FromTo(Vector3 from, Vector3 to)
		{
			Vector3 axis = Vector3.Cross(from, to);
			if (axis.sqrMagnitude < 1e-12f) axis = Vector3.forward;
			return Quaternion.AngleAxis(Vector3.Angle(from, to), axis);
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentTransform == null ? v : parentTransform.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (q - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 m = Matrix4x4.TRS(localPosition, localRotation, localScale);
				return parentTransform == null ? m : parentTransform.localToWorldMatrix * m;
			}
		}
		public Matrix4x4 worldToLocalMatrix
		{
			get
			{
				Vector3 s = localScale;
				Matrix4x4 m = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Div(1, s.x), Div(1, s.y), Div(1, s.z)))
					* Matrix4x4.TRS(Vector3.zero, Quaternion.Inverse(localRotation), Vector3.one)
					* Matrix4x4.TRS(-localPosition, Quaternion.identity, Vector3.one);
				return parentTransform == null ? m : m * parentTransform.worldToLocalMatrix;
			}
		}

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}
	}
}
