/*
 * Server-side spawner for special zombie types. Every SpawnDelay seconds it spawns a batch that
 * grows by SpawnIncrement each time. Types come from SpecialZombiesIndicies and areas are picked
 * at random. It spawns only while under the enemy cap and while players are alive.
 */
using UnityEngine;

public class SpecialSpawnManager : MonoBehaviour 
{
	float SpawnCounter;
	SpawnArea[] SpawnAreas;
	int SpawnCount;
	
	public float SpawnDelay = 20.0f;
	public int SpawnIncrement = 5;
	public int[] SpecialZombiesIndicies;
	
	int MaxEnemies = 70;
	
	
	public void Awake()
	{
		if (Network.isClient == true)
		{
			this.enabled = false;
			return;
		}
		
		SpawnAreas = GetComponentsInChildren<SpawnArea>();
		// The counter starts full, so the first batch waits one whole delay.
		SpawnCounter = SpawnDelay;
	}

	public void SpawnNumberOfZombie(int number)
	{
		for (int i = 0; i < number; i++)
		{
			int spawnerIndex = Random.Range(0, SpawnAreas.Length);
			
			// Entries are enemy type indices passed to SpawnArea.Spawn(int).
			int specialZombieIndex = SpecialZombiesIndicies[Random.Range(0, SpecialZombiesIndicies.Length)];
			
			Zombie zombie = SpawnAreas[spawnerIndex].Spawn(specialZombieIndex).GetComponent<Zombie>();
			zombie.SetTarget(MonoSingleton<PlayerManager>.instance.GetRandomPlayer());
		}
	}
	
	void Update()
	{
		if (MonoSingleton<EnemyPoolManager>.instance.ActiveEnemies > MaxEnemies)
			return;
		
		if (MonoSingleton<PlayerManager>.instance.PlayersAlive() == false)
			return;
		
		SpawnCounter -= Time.deltaTime;
		
		if (SpawnCounter <= 0.0f)
		{
			SpawnCount++;
			
			SpawnCounter = SpawnDelay;
			
			// Batches grow linearly: with increment 5 they are 5, 10, 15 and so on. The cap is
			// checked only before a batch, so one batch can go past it.
			int numberToSpawn = SpawnIncrement * SpawnCount;
			
			for (int i = 0; i < numberToSpawn; i++)
			{
				int spawnerIndex = Random.Range(0, SpawnAreas.Length);
			
				int specialZombieIndex = SpecialZombiesIndicies[Random.Range(0, SpecialZombiesIndicies.Length)];
				Zombie zombie = SpawnAreas[spawnerIndex].Spawn(specialZombieIndex).GetComponent<Zombie>();
				zombie.SetTarget(MonoSingleton<PlayerManager>.instance.GetRandomPlayer());
			}
		}
	}
}
