/*
 * Keeps a preview hat renderer in step with the equipped hat name stored in global equipment. It
 * reloads that hat on each enable and, during a networked session, tells the lobby to update the
 * current player.
 */
using UnityEngine;

public class AppearancePreview : MonoBehaviour 
{
	public SpriteRenderer Avatar;
	public SpriteRenderer Hat;
	
	public HatDataList HatDataList;

	public void SetHat(SpriteRenderer hat)
	{
		Hat = hat;
	}

	public void SetAvatar(SpriteRenderer avatar)
	{
		Avatar = avatar;
	}

	public void OnEnable()
	{
		ResetHat();
	}

	public void SetHat(string hat)
	{
		// The literal "None" means no hat; RemoveHat stores the same value, and any other name is
		// looked up by prefab name.
		if( hat == "None" )
		{
			Hat.sprite = null;
		}
		else
		{
			HatData data = HatDataList.FindHatData(hat);
			Hat.sprite = ((SpriteRenderer)data.HatPrefab.renderer).sprite;
			Hat.transform.localPosition = data.HatPrefab.transform.position;
		}

		if( Network.isClient == true || Network.isServer == true )
		{
			MonoSingleton<MultiplayerLobby>.instance.UpdateCurrentPlayer();
		}
	}

	public void ResetHat()
	{
		SetHat( Singleton<GlobalData>.Instance.PlayerEquipment.Hat );
	}

	public void RemoveHat()
	{
		Singleton<GlobalData>.Instance.PlayerEquipment.Hat = "None";
		Hat.sprite = null;
	}
}
