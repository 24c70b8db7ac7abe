/*
 * Hat shop screen. Purchases go through InAppPurchasingManager by product id, Back also hides the
 * bought overlay, and equipment is saved whenever the screen is disabled.
 */
using UnityEngine;

public class HatsScreen : BackMenu
{
	public GameObject HatBought;

	public void Awake()
	{
		if (!InAppPurchasingManager.isInited)
		{
			InAppPurchasingManager.Init();
		}
	}
	public override void OnBackClicked()
	{
		base.OnBackClicked();
		HatBought.SetActive(false);
	}

	public void OnDisable()
	{
		Singleton<GlobalData>.Instance.SaveEquipment();
	}

	public void ShowHatsMenu(BackMenu previousMenu)
	{
		// Back then returns to whichever menu opened this screen.
		PreviousMenu = previousMenu.gameObject;
		MonoSingleton<MenuTransitionManager>.instance.StartTransition(RootTransform, previousMenu.RootTransform, MenuTransitionType.FORWARD, TitleTransform, previousMenu.TitleTransform);
	}

	public void BuyHat(string hatBuyId)
	{
		InAppPurchasingManager.purchase(hatBuyId);
	}
}
