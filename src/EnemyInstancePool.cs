/*
 * Serializable pool of Zombie instances with a per-pool prespawn count, 10 by default.
 */
using UnityEngine;

[System.Serializable]
public class EnemyInstancePool : InstancePool<Zombie>
{
	public int PreSpawnCount = 10;
}
