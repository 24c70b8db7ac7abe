/*
 * Serializable pool of Collectiable instances with a per-pool prespawn count, 1 by default.
 */
using UnityEngine;

[System.Serializable]
public class CollectiblePool : InstancePool<Collectiable>
{
	public int PreSpawnCount = 1;
}
