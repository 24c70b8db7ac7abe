/*
 * Spawns pooled zombies at a random point inside this object's box collider, either of a random
 * type or of a given type index.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider2D))]
public class SpawnArea : MonoBehaviour 
{
	BoxCollider2D SpawnCollider;

	public void Awake()
	{
		SpawnCollider = GetComponent<BoxCollider2D>();
	}

	public GameObject Spawn()
	{
		// The box size is applied around the world position, ignoring rotation and scale; for
		// example, size 4x2 at (10,5) gives x in 8..12 and y in 4..6.
		float halfSizeX = SpawnCollider.size.x * 0.5f;
		float halfSizeY = SpawnCollider.size.y * 0.5f;

		Vector2 spawnPosition = new Vector2(Random.Range(-halfSizeX, halfSizeX) + transform.position.x, Random.Range(-halfSizeY, halfSizeY) + transform.position.y);
		
		// Integer Range excludes 3, so only enemy types 0, 1 and 2 come up.
		int zombieType = Random.Range(0, 3);		
		GameObject spawnedZombie = MonoSingleton<EnemyPoolManager>.instance.GrabEnemyInstance((EnemyType)zombieType, spawnPosition).gameObject;
		
		return spawnedZombie;
	}

	public GameObject Spawn(int zombieSpawnInex)
	{
		float halfSizeX = SpawnCollider.size.x * 0.5f;
		float halfSizeY = SpawnCollider.size.y * 0.5f;
		
		Vector2 spawnPosition = new Vector2(Random.Range(-halfSizeX, halfSizeX) + transform.position.x, Random.Range(-halfSizeY, halfSizeY) + transform.position.y);

		// The caller's index is cast directly to EnemyType.
		GameObject spawnedZombie = MonoSingleton<EnemyPoolManager>.instance.GrabEnemyInstance((EnemyType)zombieSpawnInex, spawnPosition).gameObject;
		
		return spawnedZombie;
	}
}
