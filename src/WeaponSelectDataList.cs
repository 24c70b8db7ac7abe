/*
 * Holds an array of WeaponSelectData, finds entries by prefab name or by reference, and loads
 * unlock flags from a bit mask.
 */
using UnityEngine;

public class WeaponSelectDataList : MonoBehaviour
{
	public WeaponSelectData[] WeaponsDataList;

	/// <summary>
	/// Returns the first match, or null when no name matches.
	/// </summary>
	public WeaponSelectData FindWeaponData(string WeaponName)
	{
		foreach (WeaponSelectData data in WeaponsDataList)
		{
			if (data.GetName() == WeaponName)
			{
				return data;
			}
		}

		return null;
	}
	public int GetIndexOf(WeaponSelectData data)
	{
		for (int i = 0; i < WeaponsDataList.Length; ++i)
		{
			if (data == WeaponsDataList[i])
			{
				return i;
			}
		}
		// A missing entry also returns 0, the same as the first item.
		return 0;
	}
	public WeaponSelectData GetWeponData(int index)
	{
		return WeaponsDataList[index];
	}

	public void InitUnlockedWeapons(int unlockedBits)
	{
		for (int i = 0; i < WeaponsDataList.Length; ++i)
		{
			// Bit i of the mask unlocks entry i. A mask of 5 (binary 101) unlocks entries 0 and 2
			// and locks the rest.
			if ((unlockedBits & (1 << i)) == 0)
			{
				WeaponsDataList[i].Unlocked = false;
			}
			else
			{
				WeaponsDataList[i].Unlocked = true;
			}
		}
	}

}
