/*
 * Sets up the star dust in the editor whenever the component is validated. It gathers the
 * transform of each child MeshRenderer and records their world positions in originalPositions. It
 * then gives each one a random uniform scale and a zero local rotation.
 */
using UnityEngine;

public class StarDustSetUp : MonoBehaviour
{
	[SerializeField]
	private Transform[] stardustParticles; 
	[SerializeField] private Vector3[] originalPositions; 
	[SerializeField]
	private Vector2 rotation = Vector2.zero;
	[SerializeField]
	private Vector2 scale = Vector2.zero;
	[SerializeField]
	private Vector2 position  = Vector2.zero;

	void OnValidate()
	{
		MeshRenderer[] particles = GetComponentsInChildren<MeshRenderer> ();
		stardustParticles = new Transform[particles.Length];

		for(int i = 0; i < particles.Length; i++)
		{
			stardustParticles[i] = particles[i].transform;
		}

		originalPositions = new Vector3[stardustParticles.Length];

		for(int i = 0; i < stardustParticles.Length; i++)
		{
			originalPositions[i] = stardustParticles[i].transform.position;
		}

		for(int i = 0; i < stardustParticles.Length; i++)
		{
			// Float Random.Range includes both ends. With the default scale of (0, 0), every
			// particle gets a scale of zero.
			stardustParticles[i].transform.localScale = Vector3.one * Random.Range(scale.x, scale.y);
			stardustParticles[i].transform.localRotation = Quaternion.Euler( new Vector3(0, 0, 0));
		}
	}
}
