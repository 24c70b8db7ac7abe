/*
 * Activates the spawn group on Awake unless this instance is a network client.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	public SpawnGroup InstanceSpawnGroup;

	public void Awake()
	{
		if (!Network.isClient)
		{
			InstanceSpawnGroup.gameObject.SetActive(true);
		}
	}
}
