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
		for(int weapon = 0; weapon < Hats.Length; ++weapon)
		{
			if(data == Hats[weapon])
			{
				return weapon;
			}
		}
		return 0;
	}
	
	public HatData GetWeponData(int index)
	{
		return Hats[index];
	}
	
	public void InitUnlockedWeapons(int unlockedBits)
	{
		for( int weapon = 0; weapon < Hats.Length; ++weapon )
		{
			// check bits
			if( ( unlockedBits & ( 1 << weapon ) ) == 0 ) //not unlocked
			{
				Hats[weapon].Unlocked = false; 
			}
			else
			{
				Hats[weapon].Unlocked = true; 
			}
		}
	}
}
