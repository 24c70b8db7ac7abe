/*
 * Server-side wave spawner. While no wave runs, a timer counts down WaveIncrement seconds and then
 * queues a wave whose size grows with the wave number, up to 40. The front wave spawns one zombie
 * every 0.1 s from its chosen areas until its count is spent, and then the timer runs again.
 */
using UnityEngine;
using System.Collections.Generic;

public class Wave
{
	float SpawnCounter;

	public float WaveSpawnDelay = 0.1f;
	public int ZombiesToSpawn = 10;
	public List<SpawnArea> SpawnAreas = new List<SpawnArea>();

	int ZombieCounter = 10;

	public Wave(float spawnDelay, int zombiesToSpawn)
	{
		WaveSpawnDelay = spawnDelay;
		SpawnCounter = spawnDelay;
		ZombiesToSpawn = zombiesToSpawn;
		ZombieCounter = zombiesToSpawn;
	}

	public void UpdateWave()
	{
		SpawnCounter -= Time.deltaTime;

		if (SpawnCounter <= 0.0f)
		{
			SpawnCounter = WaveSpawnDelay;
			Spawn();
			// ZombieCounter counts spawns, not kills, so a wave ends once its set number has
			// spawned.
			ZombieCounter -= 1;
		}
	}

	public bool IsWaveOver()
	{
		return (ZombieCounter <= 0);
	}

	public void Spawn()
	{
		int spawnerIndex = Random.Range(0, SpawnAreas.Count);
		Zombie zombie = SpawnAreas[spawnerIndex].Spawn().GetComponent<Zombie>();
		zombie.SetTarget(MonoSingleton<PlayerManager>.instance.GetRandomPlayer());
	}
}

public class WaveManager : MonoBehaviour 
{
	SpawnArea[] SpawnAreas ;
	public int WaveCounter;

	public float WaveIncrement = 30.0f;
	public int ZombieIncrement = 5;

	float WaveTimer = 30.0f;

	List<Wave> Waves = new List<Wave>();
	
	int MaxEnemies = 60;
	
	public void Awake()
	{
		if (Network.isClient == true)
		{
			this.enabled = false;
			return;
		}
		
		SpawnAreas = GetComponentsInChildren<SpawnArea>();
		WaveTimer = WaveIncrement;
	}
	
	public void Update()
	{
		// The check uses >=, so at 60 enemies both spawning and the running wave's timer pause.
		if (MonoSingleton<EnemyPoolManager>.instance.ActiveEnemies >= MaxEnemies)
			return;
		
		if (MonoSingleton<PlayerManager>.instance.PlayersAlive() == false)
			return;
		
		if (Waves.Count > 0)
		{
			Waves[0].UpdateWave();
			if (Waves[0].IsWaveOver())
			{
				Waves.RemoveAt(0);
			}
		}
		else
		{
			WaveTimer -= Time.deltaTime;

			if (WaveTimer <= 0.0f)
			{
				AddRandomWave();
				WaveTimer = WaveIncrement;
			}
		}
	}

	public void AddRandomWave()
	{
		WaveCounter++;
		// Wave size is WaveCounter times ZombieIncrement, capped at 40: with increment 5, wave 3
		// has 15 zombies and wave 8 onward has 40.
		Wave newWave = new Wave(0.1f, Mathf.Min(WaveCounter * ZombieIncrement, 40));
		
		// The cases pick all areas, one random area, or two random picks that may be the same
		// area.
		switch(Random.Range(0, 3))
		{
		case 0:
			newWave.SpawnAreas.AddRange(SpawnAreas);
			break;
		case 1:
			newWave.SpawnAreas.Add(SpawnAreas[Random.Range(0, SpawnAreas.Length)]);
			break;
		case 2:
			newWave.SpawnAreas.Add(SpawnAreas[Random.Range(0, SpawnAreas.Length)]);
			newWave.SpawnAreas.Add(SpawnAreas[Random.Range(0, SpawnAreas.Length)]);
			break;
		}
		
		Waves.Add(newWave);
	}
}
