/*
 * At start, merges the meshes of child MeshFilters into one new child object per material, so each
 * material is drawn by a single renderer. Materials are first gathered from every slot of every
 * child MeshRenderer. Each usable mesh is then filed under its renderer's first material, and that
 * renderer is disabled. Finally one child object is built per gathered material.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour
{
	void Start ()
	{
		Matrix4x4 myTransform = transform.worldToLocalMatrix;
		// Holds every material gathered from any slot, so a material seen only in a later slot
		// still gets a child object, with an empty mesh.
		Dictionary<Material, List<CombineInstance>> combines = new Dictionary<Material, List<CombineInstance>>();
		
		MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer meshRenderer in meshRenderers)
		{
			foreach (Material material in meshRenderer.sharedMaterials)
			{
				if (material != null && !combines.ContainsKey(material))
				{
					combines.Add(material, new List<CombineInstance>());
				}
			}
		}
		
		MeshFilter[] filters = GetComponentsInChildren<MeshFilter> ();
		foreach (MeshFilter filter in filters)
		{
			// A mesh without a renderer or a first material has no combined mesh to join.
			if(filter.sharedMesh == null || filter.renderer == null || filter.renderer.sharedMaterial == null)
			{
				continue;
			}
			CombineInstance ci = new CombineInstance();
			ci.mesh = filter.sharedMesh;
			// Child-to-world followed by world-to-this-object puts the mesh's vertices in this
			// object's local space, which matches the identity placement of the new child below.
			ci.transform = myTransform * filter.transform.localToWorldMatrix;
			combines[filter.renderer.sharedMaterial].Add(ci);
			filter.renderer.enabled = false;
		}
			
		foreach (Material material in combines.Keys)
		{	
			GameObject go = new GameObject ("Combined mesh");
			go.transform.parent = transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			MeshFilter filter = go.AddComponent<MeshFilter>();
			// Passing true to merge submeshes yields one submesh, and passing true for matrices
			// applies each instance's transform.
			filter.mesh.CombineMeshes(combines[material].ToArray(),true,true);
			MeshRenderer renderer = go.AddComponent<MeshRenderer>();
			renderer.material = material;
		}
	}
}
