// Stand-in for the Android plugin's AdMob part (AndroidAdMobController, GoogleMobileAdBanner and their
// enums): a plain stand-in with no ads. The controller keeps its init state, banner unit id, keywords
// and banners by id; a banner keeps whether it is on screen; targeting calls are accepted and dropped.
using System.Collections.Generic;
using UnityEngine;

public enum GoogleGenger { Male }

public enum AndroidMonth { JANUARY }

public enum GADBannerSize { SMART_BANNER }

public class AndroidAdMobController : Singletone<AndroidAdMobController>
{
	public List<string> Keywords = new List<string>();
	public Dictionary<int, GoogleMobileAdBanner> Banners = new Dictionary<int, GoogleMobileAdBanner>();

	private bool _IsInited = false;
	private string _BannersUunitId = "";
	private int _nextBannerId = 1;

	public bool IsInited { get { return _IsInited; } }
	public string BannersUunitId { get { return _BannersUunitId; } }

	public void Init(string adUnitId)
	{
		_IsInited = true;
		_BannersUunitId = adUnitId;
	}

	public void SetBannersUnitID(string adUnitId)
	{
		_BannersUunitId = adUnitId;
	}

	public void AddKeyword(string keyword)
	{
		Keywords.Add(keyword);
	}

	public void SetGender(GoogleGenger gender) { }
	public void SetBirthday(int year, AndroidMonth month, int day) { }
	public void TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) { }

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		GoogleMobileAdBanner banner = new GoogleMobileAdBanner(_nextBannerId++);
		Banners.Add(banner.id, banner);
		return banner;
	}

	public void DestroyBanner(int id)
	{
		if (Banners.ContainsKey(id))
		{
			Banners[id].Hide();
			Banners.Remove(id);
		}
	}
}

public class GoogleMobileAdBanner
{
	private int _id;
	private bool _IsOnScreen = false;

	internal GoogleMobileAdBanner(int id)
	{
		_id = id;
	}

	public int id { get { return _id; } }
	public bool IsOnScreen { get { return _IsOnScreen; } }

	public void Show()
	{
		_IsOnScreen = true;
	}

	public void Hide()
	{
		_IsOnScreen = false;
	}
}
