/*
 * Picks a prefab by weight and instantiates it, following nested lists. On a server, plain prefabs
 * are network-instantiated and SpawnGroup prefabs are instantiated locally. Offline, everything is
 * instantiated locally; clients spawn nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class WeightedSpawnObject
{
	/// <summary>
	/// Relative chance; only its ratio to the total of all weights matters.
	/// </summary>
	public float SpawnWeight;
	public GameObject SpawnObject;
}

public class WeightedSpawnList : MonoBehaviour, ISpawnable 
{
	public WeightedSpawnObject[] SpawnPrefabs;

	bool TotalSpawnWeightCalculated = false;
	/// <summary>
	/// Sum of weights, computed on first use if Start has not run yet, as when SpawnGroup spawns
	/// during Awake.
	/// </summary>
	float TotalSpawnWeight = 1.0f;


	public void Start()
	{
		CalculateTotalSpawnWeight();
	}

	public void CalculateTotalSpawnWeight()
	{
		TotalSpawnWeight = 0.0f;

		foreach(WeightedSpawnObject spawnObject in SpawnPrefabs)
		{
			TotalSpawnWeight += spawnObject.SpawnWeight;
		}

		TotalSpawnWeightCalculated = true;
	}

	public GameObject GetRandomSpawnPrefab()
	{
		if (TotalSpawnWeightCalculated == false)
			CalculateTotalSpawnWeight();

		// Walks a random value down the list: with weights 1 and 3 and a roll of 2.5, subtracting
		// 1 leaves 1.5, and subtracting 3 goes negative, so the second entry is chosen.
		float spawnValue = UnityEngine.Random.Range(0.0f, TotalSpawnWeight);

		foreach(WeightedSpawnObject obj in SpawnPrefabs)
		{
			spawnValue -= obj.SpawnWeight;

			if (spawnValue <= 0.0f)
			{
				return obj.SpawnObject;
			}
		}

		// Null when the list is empty; callers then spawn nothing.
		return null;
	}

	public GameObject SpawnRandomPrefab()
	{
		GameObject objectToSpawn = GetRandomSpawnPrefab();
		
		// A chosen prefab that carries its own WeightedSpawnList is not spawned itself; its own
		// weighted pick is spawned at this transform instead.
		WeightedSpawnList list = (objectToSpawn != null) ? objectToSpawn.GetComponent<WeightedSpawnList>() : null;
		
		// If we hit another spawn list, recur
		if (list != null)
			return list.SpawnRandomPrefab(transform);
		
		// Spawn that fucker!
		if (objectToSpawn != null)
		{
			if (Network.isServer == true)
			{
				if (objectToSpawn.GetComponent<SpawnGroup>() == null)
				{
					// The prefab's own position is added to the spawn point, so a prefab at (0,1)
					// lands one unit above it.
					return Network.Instantiate(objectToSpawn, objectToSpawn.transform.position + transform.position, transform.rotation, 0) as GameObject;
				}
				else
				{
					return Instantiate(objectToSpawn, objectToSpawn.transform.position + transform.position, transform.rotation) as GameObject;
				}
			}
			else if (Network.isClient == false)
			{
				return Instantiate(objectToSpawn, objectToSpawn.transform.position + transform.position, transform.rotation) as GameObject;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Same as the parameterless version, but positioned and rotated by the given location.
	/// </summary>
	public GameObject SpawnRandomPrefab(Transform location)
	{
		GameObject objectToSpawn = GetRandomSpawnPrefab();
		
		WeightedSpawnList list = (objectToSpawn != null) ? objectToSpawn.GetComponent<WeightedSpawnList>() : null;
		
		// If we hit another spawn list, recur
		if (list != null)
			return list.SpawnRandomPrefab(location);
		
		// Spawn that fucker!
		if (objectToSpawn != null)
		{
			if (Network.isServer == true)
			{
				if (objectToSpawn.GetComponent<SpawnGroup>() == null)
				{
					return Network.Instantiate(objectToSpawn, objectToSpawn.transform.position + location.position, location.rotation, 0) as GameObject;
				}
				else
				{
					return Instantiate(objectToSpawn, objectToSpawn.transform.position + location.position, location.rotation) as GameObject;
				}
			}
			else if (Network.isClient == false)
			{
				return Instantiate(objectToSpawn, objectToSpawn.transform.position + location.position, location.rotation) as GameObject;
			}
		}
		
		return null;
	}
	
	public virtual GameObject Spawn(Transform parent)
	{
		// Spawns at this object's transform, then parents the result under the given parent.
		GameObject spawnedObject = SpawnRandomPrefab();
		
		if (spawnedObject != null)
			spawnedObject.transform.parent = parent;
		
		return spawnedObject;
	}

	public virtual GameObject Spawn()
	{
		return SpawnRandomPrefab();
	}
}
