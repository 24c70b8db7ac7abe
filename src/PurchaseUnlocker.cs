/*
 * Singleton that applies a completed purchase. It finds the hat whose buy ID matches, sets that
 * hat's unlock bit in saved equipment, saves, and refreshes the hat panel. It shows a bought-hat
 * popup only while that panel is active. It also shows a thank-you screen with a scrap amount.
 */
using UnityEngine;

public class PurchaseUnlocker : MonoSingleton<PurchaseUnlocker>
{
	public HatDataList  Hats;
	public HatSelectButtonPanel HatPanel;
	public GameObject WatchedVideoScreen;
	public UILabel WatchScrapValue;
	public UILabel WatchedTitle;


	public GameObject BoughtHatScreen;
	public UI2DSprite SpritePreview;

	public void UnlockPurchase(string purchaseID)
	{
		for( int i = 0; i < Hats.Hats.Length; ++i)
		{
			if(Hats.Hats[i].HatBuyID == purchaseID)
			{
				Singleton<GlobalData>.Instance.PlayerEquipment.UnlockHat(i);
				Singleton<GlobalData>.Instance.SaveEquipment();
				Hats.Hats[i].Unlocked = true;
				HatPanel.Start ();

				if( HatPanel.isActiveAndEnabled == true )
				{
					BoughtHatScreen.SetActive(true);
					SpritePreview.sprite2D = Hats.Hats[i].HatPrefab.GetComponent<SpriteRenderer>().sprite;
				}

				// Only the first hat with a matching ID is unlocked.
				break;
			}
		}
	}

	public void ShowScrap(int amount)
	{
		WatchedTitle.text = "THANKS FOR YOUR PURCHASE!";
		WatchedVideoScreen.SetActive(true);
		WatchScrapValue.text = "+ " + amount.ToString();
	}

	public void DismissHat()
	{
		BoughtHatScreen.SetActive(false);
	}

}
