/*
 * Serializable pool of PooledParticleSystem instances, prespawning 10 by default.
 */
using System;
using UnityEngine;

[Serializable]
public class ParticlePool : InstancePool<PooledParticleSystem>
{
	public int PreSpawnCount = 10;
}
