/*
 * On mouse press, moves about half of the particle system's live particles sideways by maxOffset
 * toward the other side of x = 0. On release, puts any particle at or near that offset back to x =
 * 0.
 */
using System;
using UnityEngine;

public class ParticleStreamStaticEffect : MonoBehaviour {

	public float maxOffset = 1;
	private ParticleSystem.Particle[] particles;

	void Start ()
	{
		// The buffer is sized to the system's particle limit so GetParticles can copy every live
		// particle.
		particles = new ParticleSystem.Particle[particleSystem.maxParticles];
	}

	void Update ()
	{
		int count = particleSystem.GetParticles ( particles );
		// The 0.01 margin lets release catch a particle shifted to exactly maxOffset: with
		// maxOffset 1, x = 1 exceeds 0.99 and is reset.
		float max = maxOffset - 0.01f;
		if( Input.GetMouseButtonDown(0) ){
			Vector3 offsetLeft = Vector3.left*maxOffset;
			Vector3 offsetRight = Vector3.right*maxOffset;
			for (int i = 0;i<count;i++) {
				if ( UnityEngine.Random.Range(0.0f,100.0f) < 50.0f ) {
					var p = particles[ i ];
					var pos = p.position;
					pos += (pos.x > 0)? offsetLeft:offsetRight;
					p.position = pos;
					particles[ i ] = p;
				}
			}
		}else if( Input.GetMouseButtonUp(0) ){
			for (int i = 0;i<count;i++) {
				var p = particles[ i ];
				var pos = p.position;
				if( pos.x > max || pos.x < -max ){
					pos.x = 0.0f;
				}
				p.position = pos;
				particles[ i ] = p;
			}
		}
		particleSystem.SetParticles ( particles , count );
	}
}
