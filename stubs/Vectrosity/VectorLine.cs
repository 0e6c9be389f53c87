// Stand-in for Vectrosity (not Vectrosity): a VectorLine keeps its points and settings; nothing is drawn.
using UnityEngine;

namespace Vectrosity
{
	public enum LineType { Continuous, Discrete }
	public enum Joins { Fill, Weld, None }

	public class VectorLine
	{
		public Vector3[] points3;
		public GameObject vectorObject;
		public float maxWeldDistance { get; set; }
		public float textureOffset { get; set; }
		public float textureScale { get; set; }
		internal int drawn;

		/// <summary>
		/// The material, width, lineType and joins are ignored here, whereas Vectrosity draws with
		/// them.
		/// </summary>
		public VectorLine(string name, Vector3[] points, Material material, float width, LineType lineType, Joins joins)
		{
			points3 = points;
			vectorObject = new GameObject(name);
		}
		public void Resize(int newCount) { System.Array.Resize(ref points3, newCount); }
		public void ZeroPoints() { for (int i = 0; i < points3.Length; i++) points3[i] = Vector3.zero; }
		public void Draw3D() { drawn++; }
	}
}
