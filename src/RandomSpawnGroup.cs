/*
 * Replaces NumberToSpawn with a random count from its set value to MaxToSpawn, inclusive because
 * of the +1, before base Awake spawns.
 */
using UnityEngine;

public class RandomSpawnGroup : SpawnGroup 
{
	public int MaxToSpawn = 1; 

	public override void Awake()
	{
		NumberToSpawn = Random.Range(NumberToSpawn, MaxToSpawn + 1);

		base.Awake();
	}
}
