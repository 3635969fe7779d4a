using System;
using UnityEngine;
[Serializable]
public class findcollideparticles : MonoBehaviour
{
	public float burstEnergy;
	public Transform explosionObject;
	
	public findcollideparticles()
	{
		burstEnergy = 10f;
	}
	
	public virtual void LateUpdate()
	{
		//get the array of particles in the emitter
		var particles = particleEmitter.particles;
		var newIndexArray = new int[particles.Length];
		var newIndexCount = 0;
		//loop through these and check energy.
		// if it's above our threshold, set it's color to yellow.
		// otherwise, add to a new particle array.
		for (var i = 0; i < particleEmitter.particleCount; i++)
		{
			if (particles[i].energy > burstEnergy)
			{
				particles[i].color = Color.yellow;
				// if we have an explosion effect attached to this script, 
				// create a copy of it at this point. This is a WAY of creating
				// extra functionality for a particle effect.
				if (explosionObject)
				{
					Instantiate(explosionObject, particles[i].position, Quaternion.identity);
				}
			}
			else
			{
				// Example: energies 12, 4, 15, 8 with burstEnergy 10 spawn two explosions and keep
				// two particles.
				newIndexArray[newIndexCount++] = i;
			}
		}
		//make a new particle array containing the desired particles
		var newParticles = new Particle[newIndexCount];
		for (var j = 0; j < newIndexCount; j++)
		{
			newParticles[j] = particles[newIndexArray[j]];
		}
		// Reassigning the array removes every particle over the threshold this frame.
		particleEmitter.particles = newParticles;
	}
	public virtual void Main(){}
}
