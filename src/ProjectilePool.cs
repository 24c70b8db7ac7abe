/*
 * Serializable pool of Projectile instances, prespawning 25 by default.
 */
using System;
using UnityEngine;

[Serializable]
public class ProjectilePool : InstancePool<Projectile>
{
	public int PreSpawnCount = 25;
}
