/*
 * Serializable entry for one item in the equip menus. Its name is the weapon prefab's name, which
 * is also the key saved for equipped slots.
 */
using UnityEngine;

[System.Serializable]
public class WeaponSelectData
{
	public Weapon WeaponPrefab;
	public bool Unlocked;
	public bool Equipped;
	public string WeaponDescription;
	public string FlavorText;
	public int Damage = 1;
	public int Cost = 10;

	public string GetName()
	{
		return WeaponPrefab.name;
	}
}
