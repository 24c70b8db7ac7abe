/*
 * Button that equips an unlocked hat by storing its prefab name in global equipment and refreshing
 * the preview, or starts an in-app purchase for a locked hat.
 */
using UnityEngine;

public class HatBuyButton : MonoBehaviour 
{
	public UILabel Price;
	HatData Data;
	AppearancePreview Preview;

	public void InitButton(HatData data, AppearancePreview preview)
	{
		Data = data;
		Preview = preview;
		if(Data.Unlocked)
		{
			Price.text = "EQUIP";
			Price.pivot = UIWidget.Pivot.Center;
			Price.transform.localPosition = Vector3.zero;
		}
		else
		{
			Price.text = data.Price;
		}
	}

	public void OnEquipOrBuy()
	{
		// Install
		if(Data.Unlocked)
		{
			Singleton<GlobalData>.Instance.PlayerEquipment.Hat = Data.HatPrefab.name;
			Preview.ResetHat();
		}
		else // Buy
		{
			InAppPurchasingManager.purchase(Data.HatBuyID);
		}
	}
}
