/*
 * Holds the hat table. On Start it marks each hat unlocked or locked from a bitmask in saved
 * equipment, and it offers lookup by prefab name or by index.
 */
using UnityEngine;

public class HatDataList : MonoBehaviour 
{
	public HatData[] Hats;
	
	public void Start()
	{
		Equipment equip = Singleton<GlobalData>.Instance.PlayerEquipment;
		InitUnlockedWeapons(equip.UnlockedHats);
	}
	
	public HatData FindHatData( string hatName )
	{
		foreach( HatData data in Hats )
		{
			if( data.GetName() == hatName )
			{
				return data;
			}
		}
		return null;
	}
	
	public int GetIndexOf(HatData data)
	{
		for(int hatIndex = 0; hatIndex < Hats.Length; ++hatIndex)
		{
			if(data == Hats[hatIndex])
			{
				return hatIndex;
			}
		}
		// An entry that is not found yields index 0, the same as the first hat.
		return 0;
	}
	
	public HatData GetWeponData(int index)
	{
		return Hats[index];
	}
	
	public void InitUnlockedWeapons(int unlockedBits)
	{
		for( int hatIndex = 0; hatIndex < Hats.Length; ++hatIndex )
		{
			// check bits
			if( ( unlockedBits & ( 1 << hatIndex ) ) == 0 ) //not unlocked
			{
				Hats[hatIndex].Unlocked = false; 
			}
			else
			{
				Hats[hatIndex].Unlocked = true; 
			}
		}
	}
}
