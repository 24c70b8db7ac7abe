/*
 * Fills one hat tile with its name and a 64x64 sprite, syncs a locked hat with the Android
 * purchase inventory, sets the lock icon, then passes the data to its buy button.
 */
using UnityEngine;

public class HatSelectButton : MonoBehaviour 
{
	public GameObject LockedIcon;
	public UI2DSprite HatSprite;
	public UILabel HatName;
	public HatBuyButton RealButton;

	public void InitButton(HatData data, AppearancePreview preview)
	{
		HatName.text = data.HatPrefab.name;
		HatSprite.sprite2D = ((SpriteRenderer)data.HatPrefab.renderer).sprite;
		HatSprite.width = 64;
		HatSprite.height = 64;
		if(data.Unlocked == false)
		{
			// A product already owned in the store inventory but still locked locally is unlocked
			// here, and saved through PurchaseUnlocker.
			if(Singletone<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(data.HatBuyID))
			{
				data.Unlocked = true;
				MonoSingleton<PurchaseUnlocker>.instance.UnlockPurchase(data.HatBuyID);
			}
		}
		if (data.Unlocked == false)
		{
			LockedIcon.SetActive(true);
		}
		else 
		{
			LockedIcon.SetActive(false);
		}

		RealButton.InitButton(data, preview);
	}
}
