/*
 * Keeps a reusable set of blood splat sprites: Awake prespawns PreSpawnCount splats and hides
 * them, CreateSplatInstance reuses a pooled splat or instantiates a new one, and ReturnSplatToPool
 * hides a splat again. On a server, each spawn after initialisation is repeated on the other peers
 * through the SpawnBloodSplat RPC, which calls CreateSplatInstance on their side.
 */
using UnityEngine;
using System.Collections.Generic;

public class BloodSplatPoolManager : MonoSingleton<BloodSplatPoolManager>
{
	public NetworkedGameController NetworkGameController;
	public BloodSplatInstancePool BloodSplatPool;
	public Sprite[] PossibleSprites;
	/// <summary>
	/// Stays false during the Awake prespawn, so the prespawned splats are not sent to clients.
	/// </summary>
	public bool Inited;

	public void Awake()
	{

		List<PooledBloodSplat> splats = new List<PooledBloodSplat>();

		for(int i=0;i<BloodSplatPool.PreSpawnCount;i++)
		{
			splats.Add(CreateSplatInstance(Vector3.zero, Quaternion.identity));
		}

		foreach(PooledBloodSplat splat in splats)
		{
			ReturnSplatToPool(splat);
		}

		Inited = true;
	}

	public PooledBloodSplat CreateSplatInstance(Vector3 position, Quaternion rotation)
	{
		PooledBloodSplat splat = BloodSplatPool.GrabInstance();
		
		if(splat == null)
		{
			// Only newly created splats pick a random sprite. Integer Random.Range excludes the
			// maximum, so the index is always valid, but PossibleSprites must not be empty.
			splat = Instantiate(BloodSplatPool.InstancePrefab, position, rotation) as PooledBloodSplat;
			
			if(transform!= null){ splat.transform.parent = transform; }
			((SpriteRenderer)splat.renderer).sprite = PossibleSprites[Random.Range(0,PossibleSprites.Length)];
			
			BloodSplatPool.Add(splat);
		}
		else
		{
			splat.transform.position = position;
			splat.transform.rotation = rotation;
			splat.gameObject.SetActive(true);
		}

		
		// Clients that receive the RPC run this method too, but Network.isServer is false there,
		// so they do not send it back.
		if(Network.isServer && Inited)
		{
			NetworkGameController.networkView.RPC("SpawnBloodSplat", RPCMode.Others, position, rotation);
		}
		
		return splat;
	}
	
	public void ReturnSplatToPool(PooledBloodSplat splat)
	{
		splat.gameObject.SetActive(false);
		splat.transform.position = transform.position;
		splat.transform.rotation = Quaternion.identity;
	}
}
