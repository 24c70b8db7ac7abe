/*
 * A zombie kind and its index in EnemyPoolManager.EnemyPools. The three ordinary zombies come
 * first (SpawnArea picks one of 0-2); special zombies use the higher pool indices set in the
 * inspector.
 */
public enum EnemyType
{
	ZOMBIE = 0,
	ZOMBIE_2 = 1,
	ZOMBIE_3 = 2
}
