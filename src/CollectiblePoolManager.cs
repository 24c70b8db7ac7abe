/*
 * Pools collectibles per CollectibleType, with one CollectiblePool per type indexed by the enum's
 * integer value, so the array order must match the enum. The server or an offline game prespawns
 * every pool in Awake. The server creates new instances with Network.Instantiate so they appear on
 * every peer, and it sends RPCs when it resets or pools an existing one so clients mirror the
 * state.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectiblePoolManager : MonoSingleton<CollectiblePoolManager>
{
	public CollectiblePool[] CollectiblePools;
	
	public void Awake()
	{
		// No need to prespawn if we are the client, they will be set by the server
		if(Network.isClient)
			return;

		List<Collectiable> Collectibles = new List<Collectiable>();

		for(int i=0; i<CollectiblePools.Length; i++)
		{
			for(int pi=0; pi<CollectiblePools[i].PreSpawnCount; pi++)
			{
				// All instances are created before any is returned, then each one is prepared for
				// the pool.
				Collectibles.Add(CreateCollectibleInstance((CollectibleType)i, Vector3.zero));
			}
		}

		foreach(Collectiable Collectible in Collectibles)
		{
			ReturnCollectibleToPool(Collectible);
		}
	}
	
	public Collectiable CreateCollectibleInstance(CollectibleType collectibleType, Vector3 position)
	{
		Collectiable Collectible = CollectiblePools[(int)collectibleType].GrabInstance();
		
		if(Collectible == null)
		{
			if(Network.isServer)
			{
				Collectible = Network.Instantiate(CollectiblePools[(int)collectibleType].InstancePrefab, position, Quaternion.identity, 0) as Collectiable;
			}
			else if(!Network.isClient)
			{
				Collectible = Instantiate(CollectiblePools[(int)collectibleType].InstancePrefab, position, Quaternion.identity) as Collectiable;
			}

			// Records the type so later pool lookups use the right array entry.
			Collectible.CollectibleType = collectibleType;
			Collectible.transform.parent = transform;
			
			CollectiblePools[(int)Collectible.CollectibleType].Add(Collectible);
		}
		else
		{
			Collectible.ResetCollectible(position);

			if(Network.isServer)
			{
				// The reset runs locally first, then the same reset is sent to the other peers.
				Collectible.networkView.RPC("ResetCollectible", RPCMode.Others, position);
			}
		}
		
		return Collectible;
	}
	
	public void ReturnCollectibleToPool(Collectiable collectable)
	{
		collectable.PrepareCollectibleForPool();

		if(Network.isServer)
		{
			collectable.networkView.RPC("PrepareCollectibleForPool", RPCMode.Others);
		}
	}
	
}
