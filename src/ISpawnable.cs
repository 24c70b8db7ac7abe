/*
 * Something a spawner can ask for a new object, either loose in the scene or under a parent.
 */
using UnityEngine;

public interface ISpawnable
{
	GameObject Spawn();
	GameObject Spawn(Transform parent);
}
