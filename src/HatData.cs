/*
 * Serializable per-hat record; the prefab's name serves as the hat's name and lookup key.
 */
using UnityEngine;

[System.Serializable]
public class HatData
{
	public GameObject HatPrefab;
	public string HatBuyID;
	public Sprite HighResolutionSprite;
	public bool Unlocked;
	public bool Equipped;
	public string Price = "$0.99";

	public string GetName()
	{
		return HatPrefab.name;
	}
}
