using UnityEngine;
using System.Collections.Generic;

public class SpawnGroup : MonoBehaviour 
{
	public int NumberToSpawn;
	public bool RandomizeRotation;
	
	
	public virtual void Awake()
	{
		if (Network.isClient == true)
			return;
		
		WeightedSpawnList list = GetComponent<WeightedSpawnList>();
		
		List<GameObject> spawned = new List<GameObject>();
		
		// Spawn Loot
		for (int i = 0; i < NumberToSpawn; ++i)
		{
			if(transform.childCount <= 0)
				break;

			Transform point = transform.GetChild(Random.Range(0, transform.childCount));

			if (RandomizeRotation)
			{
				point.rotation = Quaternion.Euler(0.0f, 0.0f, Random.Range(0.0f, 360.0f));
			}
			
			GameObject spawnedObject = list.SpawnRandomPrefab(point);
			
			spawned.Add(spawnedObject);
			
			// Remove the spawn point so it can't be used again
			point.parent = null;
			Destroy(point.gameObject);
		}
		
		// Remove the spawn points
		while (transform.childCount > 0)
		{
			Transform point = transform.GetChild(0);
			point.transform.parent = null;
			Destroy(point.gameObject);
		}
		
		// Set the parent of the objects back to this gameobject (if the had one)
		foreach (GameObject obj in spawned)
		{
			obj.transform.parent = transform;
		}
		
		Destroy(list);
		Destroy(this);
	}
}
