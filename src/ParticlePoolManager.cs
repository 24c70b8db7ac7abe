/*
 * Pools particle systems per ParticleType, with one ParticlePool per enum value in array order.
 * Reused systems are moved and restarted, and new ones are instantiated locally on each peer. A
 * server with Inited set tells the other peers to spawn the same effect through the SpawnParticle
 * RPC. PooledParticleSystem hands itself back through ReturnParticleToPool once it stops playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticlePoolManager : MonoSingleton<ParticlePoolManager>
{
	public NetworkedGameController NetworkGameController;
	public ParticlePool[] ParticlePools;
	public bool Inited;
	
	public void Awake()
	{
		List<PooledParticleSystem> particles = new List<PooledParticleSystem>();
		
		for(int i=0;i<ParticlePools.Length;i++)
		{
			for(int pi=0;pi<ParticlePools[i].PreSpawnCount;pi++)
			{
				// Inited is still false here, so prespawned systems are not broadcast.
				particles.Add(CreateParticleInstance((ParticleType)i, Vector3.zero, Quaternion.identity,true));
			}
		}
		
		foreach(PooledParticleSystem particle in particles)
		{
			ReturnParticleToPool(particle);
		}
		
		Inited = true;
	}
	
	/// <summary>
	/// Passing false for broadcast spawns locally without the RPC; clients never broadcast, since
	/// they are not the server.
	/// </summary>
	public PooledParticleSystem CreateParticleInstance(ParticleType particleType, Vector3 position, Quaternion rotation, bool broadcast = true)
	{
		PooledParticleSystem particle = ParticlePools[(int)particleType].GrabInstance();
		
		if(particle == null)
		{
			particle = Instantiate(ParticlePools[(int)particleType].InstancePrefab, position, rotation) as PooledParticleSystem;
			particle.ParticleType = particleType;
			
			particle.transform.parent = transform;
			ParticlePools[(int)particle.ParticleType].Add(particle);
		}
		else
		{
			particle.transform.position = position;
			particle.transform.rotation = rotation;
			particle.RestartParticle();
		}
		
		
		if(Network.isServer && Inited && broadcast)
		{
			NetworkGameController.networkView.RPC("SpawnParticle", RPCMode.Others, (int)particleType, position, rotation);
		}
		
		return particle;
	}
	
	public void ReturnParticleToPool(PooledParticleSystem particle)
	{
		particle.StopParticle();
	}
}
