/*
 * Serializable pool of PooledSingleEffect instances, prespawning 5 by default.
 */
using UnityEngine;

[System.Serializable]
public class SingleEffectInstancePool : InstancePool<PooledSingleEffect> 
{
	public int PreSpawnCount = 5;
}
