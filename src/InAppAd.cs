/*
 * Shows a bottom-centred smart banner through the AdMob controller singleton while this component
 * is enabled. On first use, Start initialises the controller with targeting keywords and the
 * child-directed flag. If the controller is already initialised, Start only swaps the banner unit
 * id. It then creates and shows the banner; OnEnable and OnDisable show and hide it, and OnDestroy
 * destroys it by id.
 */
using UnityEngine;

public class InAppAd : MonoBehaviour
{
	private const string MY_BANNERS_AD_UNIT_ID = "YOUR_ADMOB_BANNER_UNIT_ID";

	private GoogleMobileAdBanner Banner;

	private void Start()
	{
		if (Singletone<AndroidAdMobController>.instance.IsInited)
		{
			// Leaves the unit id alone when an earlier scene already set the same one.
			if (!Singletone<AndroidAdMobController>.instance.BannersUunitId.Equals(MY_BANNERS_AD_UNIT_ID))
			{
				Singletone<AndroidAdMobController>.instance.SetBannersUnitID(MY_BANNERS_AD_UNIT_ID);
			}
		}
		else
		{
			Singletone<AndroidAdMobController>.instance.Init(MY_BANNERS_AD_UNIT_ID);
			Singletone<AndroidAdMobController>.instance.SetGender(GoogleGenger.Male);
			Singletone<AndroidAdMobController>.instance.AddKeyword("game");
			Singletone<AndroidAdMobController>.instance.AddKeyword("zombie");
			Singletone<AndroidAdMobController>.instance.AddKeyword("zombies");
			Singletone<AndroidAdMobController>.instance.AddKeyword("games");
			Singletone<AndroidAdMobController>.instance.AddKeyword("action");
			Singletone<AndroidAdMobController>.instance.AddKeyword("fun");
			Singletone<AndroidAdMobController>.instance.AddKeyword("shooter");
			Singletone<AndroidAdMobController>.instance.AddKeyword("twin stick");
			Singletone<AndroidAdMobController>.instance.SetBirthday(1986, AndroidMonth.JANUARY, 15);
			Singletone<AndroidAdMobController>.instance.TagForChildDirectedTreatment(false);
		}
		Banner = Singletone<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
		Banner.Show();
	}

	public void OnEnable()
	{
		// OnEnable also runs before Start on the first enable, while Banner is still null, hence
		// the check.
		if (Banner != null)
		{
			Banner.Show();
		}
	}

	public void OnDisable()
	{
		if (Banner != null)
		{
			Banner.Hide();
		}
	}

	private void OnInterstisialsLoaded()
	{
	}

	private void OnInterstisialsOpen()
	{
	}

	public void OnDestroy()
	{
		if (Banner != null)
			Singletone<AndroidAdMobController>.instance.DestroyBanner(Banner.id);
	}
}
