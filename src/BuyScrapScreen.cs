/*
 * Screen for getting scrap, either by in-app purchase or by watching a rewarded AdColony video. It
 * keeps the watch button in step with ad availability and credits scrap when a video result
 * succeeds.
 */
using UnityEngine;

public class BuyScrapScreen : BackMenu
{
	private const string AdColonyZoneID = "YOUR_ADCOLONY_ZONE_ID";

	public UIButton WatchForScrapButton;
	public UILabel WatchForScrapLabel;
	public GameObject WatchedVideoScreen;
	public UILabel WatchScrapValue;
	public UILabel WatchedTitle;

	/// <summary>
	/// The handlers are added to the static AdColony events before availability is read, so any
	/// later change reaches OnAdChanged. OnDestroy removes them so the events don't call into a
	/// destroyed screen.
	/// </summary>
	public void Awake()
	{
		AdColony.OnV4VCResult += OnV4VCWatched;
		AdColony.OnAdAvailabilityChange += OnAdChanged;
		if (!InAppPurchasingManager.isInited)
		{
			InAppPurchasingManager.Init();
		}
		SetAdState(AdColony.IsV4VCAvailable(AdColonyZoneID));
	}
	/// <summary>
	/// Also hides the thanks overlay, so it isn't still showing the next time the screen opens.
	/// </summary>
	public override void OnBackClicked()
	{
		base.OnBackClicked();
		WatchedVideoScreen.SetActive(false);
		
	}

	public void OnDestroy()
	{
		AdColony.OnV4VCResult -= OnV4VCWatched;
		AdColony.OnAdAvailabilityChange -= OnAdChanged;
	}

	public void ShowBuyMenu(BackMenu previousMenu)
	{
		// Pointing PreviousMenu at the caller makes Back return to whichever menu opened this
		// screen.
		PreviousMenu = previousMenu.gameObject;
		MonoSingleton<MenuTransitionManager>.instance.StartTransition(RootTransform, previousMenu.RootTransform, MenuTransitionType.FORWARD, TitleTransform, previousMenu.TitleTransform);
	}

	public void OnBuySmall()
	{
		InAppPurchasingManager.purchase("buy_scrap_1");
	}

	public void OnBuyMedium()
	{
		InAppPurchasingManager.purchase("buy_scrap_2");
	}

	public void OnBuyLarge()
	{
		InAppPurchasingManager.purchase("buy_scrap_4");
	}

	public void OnWatchAdColonyVideo()
	{
		AdColony.ShowV4VC(false);
	}

	public void OnV4VCWatched(bool success, string name, int amount)
	{
		// A failed result changes nothing. On success the amount is added to the scrap total and
		// the stats are saved at once.
		if (success)
		{
			WatchedTitle.text = "THANKS FOR WATCHING!";
			WatchedVideoScreen.SetActive(true);
			WatchScrapValue.text = "+ " + amount.ToString();
			Singleton<GlobalData>.Instance.CurrentScrap += (uint)amount;
			Singleton<GlobalData>.Instance.SaveStatsData();
		}
	}

	public void DismissWatchedScreen()
	{
		WatchedVideoScreen.SetActive(false);
	}

	public void OnAdChanged(bool avaliable, string zoneId)
	{
		SetAdState(avaliable);
	}

	public void SetAdState(bool avaliable)
	{
		if (!avaliable)
		{
			WatchForScrapButton.isEnabled = false;
			WatchForScrapLabel.text = "Come back soon for more free scrap!";
		}
		else
		{
			WatchForScrapButton.isEnabled = true;
			WatchForScrapLabel.text = "Watch a short video for some scrap!";
		}
	}
}
