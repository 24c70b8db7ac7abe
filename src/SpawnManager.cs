/*
 * Server-side spawner that sends one random-type zombie from a random child area every SpawnDelay
 * seconds. It spawns only while under the enemy cap and while PlayersAlive reports true. Each
 * zombie targets a random player.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour 
{
	float SpawnCounter;
	SpawnArea[] SpawnAreas;
	
	public float SpawnDelay = 2.0f;
	
	int MaxEnemies = 60;
	
	
	public void Awake()
	{
		// Clients disable this component, so only the host or an offline game spawns.
		if (Network.isClient == true)
		{
			this.enabled = false;
			return;
		}
		
		SpawnAreas = GetComponentsInChildren<SpawnArea>();
	}
	
	public void SpawnNumberOfZombie(int number)
	{
		for (int i = 0; i < number; i++)
		{
			int spawnerIndex = Random.Range(0, SpawnAreas.Length);
			Zombie zombie = SpawnAreas[spawnerIndex].Spawn().GetComponent<Zombie>();
			zombie.SetTarget(MonoSingleton<PlayerManager>.instance.GetRandomPlayer());
		}
	}
	
	void Update()
	{
		// The check is strictly greater than 60, so spawning continues when there are exactly 60
		// enemies.
		if (MonoSingleton<EnemyPoolManager>.instance.ActiveEnemies > MaxEnemies)
			return;

		if (MonoSingleton<PlayerManager>.instance.PlayersAlive() == false)
			return;
		
		SpawnCounter -= Time.deltaTime;
		
		// SpawnCounter starts at zero, so the first zombie appears on the first eligible frame.
		if (SpawnCounter <= 0.0f)
		{
			SpawnCounter = SpawnDelay;
			
			int spawnerIndex = Random.Range(0, SpawnAreas.Length);
			Zombie zombie = SpawnAreas[spawnerIndex].Spawn().GetComponent<Zombie>();
			zombie.SetTarget(MonoSingleton<PlayerManager>.instance.GetRandomPlayer());
		}
	}
}
