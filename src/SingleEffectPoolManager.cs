/*
 * Keeps a reusable set of single effects: Awake prespawns EffectPool.PreSpawnCount instances and
 * hides them, CreateEffectInstance reuses one or instantiates a new one, and
 * ReturnSingeEffectToPool hides it at the manager's position. A server with Inited set repeats
 * each spawn on the other peers through the SpawnSingleEffect RPC.
 */
using UnityEngine;
using System.Collections.Generic;

public class SingleEffectPoolManager : MonoSingleton<SingleEffectPoolManager>
{
	public NetworkedGameController NetworkGameController;
	public SingleEffectInstancePool EffectPool;
	public bool Inited;
	
	public void Awake()
	{
		List<PooledSingleEffect> effects = new List<PooledSingleEffect>();
		
		for(int i=0;i<EffectPool.PreSpawnCount;i++)
		{
			effects.Add(CreateEffectInstance(Vector3.zero, Quaternion.identity));
		}
		
		foreach(PooledSingleEffect effect in effects)
		{
			ReturnSingeEffectToPool(effect);
		}
		
		Inited = true;
	}
	
	public PooledSingleEffect CreateEffectInstance(Vector3 position, Quaternion rotation)
	{
		PooledSingleEffect effect = EffectPool.GrabInstance();
		
		if(effect == null)
		{
			effect = Instantiate(EffectPool.InstancePrefab, position, rotation) as PooledSingleEffect;
			
			if(transform!= null){ effect.transform.parent = transform; }

			EffectPool.Add(effect);
		}
		else
		{
			effect.transform.position = position;
			effect.transform.rotation = rotation;
			effect.gameObject.SetActive(true);
		}
		
		
		// Peers receiving the RPC call this method too, but since they are not the server, they do
		// not send it again.
		if(Network.isServer && Inited)
		{
			NetworkGameController.networkView.RPC("SpawnSingleEffect", RPCMode.Others, position, rotation);
		}
		
		return effect;
	}
	
	public void ReturnSingeEffectToPool(PooledSingleEffect effect)
	{
		effect.gameObject.SetActive(false);
		// The effect stays at the manager's position with no rotation until it is reused.
		effect.transform.position = transform.position;
		effect.transform.rotation = Quaternion.identity;
	}
}
