using UnityEngine;
using System.Collections.Generic;

public class EnemyPoolManager : MonoSingleton<EnemyPoolManager>
{
	public int ActiveEnemies;
	public EnemyInstancePool[] EnemyPools;
	
	public void Awake()
	{
		// No need to prespawn if we are the client, they will be set by the server
		if(Network.isClient)
			return;

		List<Zombie> Enemies = new List<Zombie>();

		
		for(int i=0; i<EnemyPools.Length; i++)
		{
			for(int pi=0; pi<EnemyPools[i].PreSpawnCount; pi++)
			{
				Enemies.Add(GrabEnemyInstance((EnemyType)i, Vector3.zero));
			}
		}
		
		foreach(Zombie Enemy in Enemies)
		{
			ReturnEnemyToPool(Enemy);
			ActiveEnemies--;
		}
	}
	
	public Zombie GrabEnemyInstance(EnemyType enemyType, Vector3 position)
	{
		Zombie Enemy = EnemyPools[(int)enemyType].GrabInstance();
		
		if(Enemy == null)
		{
			if(Network.isServer)
			{
				Enemy = Network.Instantiate(EnemyPools[(int)enemyType].InstancePrefab, position, Quaternion.identity, 0) as Zombie;
			}
			else if(!Network.isClient)
			{
				Enemy = Instantiate(EnemyPools[(int)enemyType].InstancePrefab, position, Quaternion.identity) as Zombie;
			}
			
			Enemy.EnemyType = enemyType;
			Enemy.transform.parent = transform;
			
			EnemyPools[(int)Enemy.EnemyType].Add(Enemy);
		}
		else
		{
			Enemy.ResetZombie(position);

			if(Network.isServer)
			{
				Enemy.networkView.RPC("ResetZombie", RPCMode.Others, position);
			}
		}
		
		ActiveEnemies++;
		return Enemy;
	}

	public void AddPreSpawnedActiveToPool(Zombie enemy)
	{
		// Enemies that are prespawned, will not be registered in the return 
		// call because they do not exist in the pool. Lets add them and mark as active count

		if(!EnemyPools[(int)enemy.EnemyType].Contains(enemy))
		{
			EnemyPools[(int)enemy.EnemyType].Add(enemy);
			ActiveEnemies ++;
			enemy.transform.parent = transform;
		}
	}
	
	public void ReturnEnemyToPool(Zombie enemy)
	{
		enemy.PrepareForPool();

		if(Network.isServer)
		{
			enemy.networkView.RPC("PrepareForPool", RPCMode.Others);
		}
	}
	
}
