/*
 * Pools projectiles per ProjectileType, with one ProjectilePool per enum value in array order. The
 * server or an offline game prespawns in Awake. The server creates new projectiles with
 * Network.Instantiate so they exist on all peers, and it sends RPCs when it resets or pools one so
 * clients match. A client with an empty pool gets null back, since it creates nothing itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProjectilePoolManager : MonoSingleton<ProjectilePoolManager> 
{
	public ProjectilePool[] ProjectilePools;

	public void Awake()
	{
		// No need to prespawn if we are the client, they will be set by the server
		if(Network.isClient)
			return;
		
		List<Projectile> projectiles = new List<Projectile>();
		
		for(int i=0; i<ProjectilePools.Length; i++)
		{
			for(int pi=0; pi<ProjectilePools[i].PreSpawnCount; pi++)
			{
				projectiles.Add(GrabProjectileInstance((ProjectileType)i, Vector3.zero, Quaternion.identity));
			}
		}
		
		foreach(Projectile projectile in projectiles)
		{
			ReturnProjectileToPool(projectile);
		}	
	}
	
	public Projectile GrabProjectileInstance(ProjectileType projectileType, Vector3 position, Quaternion rotation)
	{
		Projectile Projectile = ProjectilePools[(int)projectileType].GrabInstance();

		if(Projectile == null)
		{
			if(Network.isServer)
			{
				Projectile = Network.Instantiate(ProjectilePools[(int)projectileType].InstancePrefab, position, rotation, 0) as Projectile;
			}
			else if(!Network.isClient)
			{
				Projectile = Instantiate(ProjectilePools[(int)projectileType].InstancePrefab, position, rotation) as Projectile;
			}
			
			// Setup is skipped when nothing was instantiated, as on a client.
			if(Projectile != null)
			{
				Projectile.Type = projectileType;
				Projectile.transform.parent = transform;
				
				ProjectilePools[(int)Projectile.Type].Add(Projectile);
			}
		}
		else
		{
			if(Network.isServer)
			{
				// The other peers are told first, then the local copy is reset.
				Projectile.networkView.RPC("ResetProjectileCaller", RPCMode.Others, position, rotation);
			}

			Projectile.ResetProjectile(position, rotation);
			// Toggling the object off and on runs its OnDisable and OnEnable again, even if it was
			// already active.
			Projectile.gameObject.SetActive(false);
			Projectile.gameObject.SetActive(true);
		}

		return Projectile;
	}
	
	public void ReturnProjectileToPool(Projectile projectile)
	{
		projectile.PrepareProjectileForPool();

		if(Network.isServer)
		{
			projectile.networkView.RPC("PrepareProjectileForPool", RPCMode.Others);
		}
	}
}
