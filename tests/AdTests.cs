/*
 * Plays a level and checks that the ad controller sets up once, that banners show and hide with
 * the pause and retry screens, and that none are left after going back to the main menu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Banner ads.
public class AdTests : GameTest
{
	[Fact]
	public void BannersShowWithTheirScreenAndGoWithTheLevel()
	{
		LevelScene.Level level = TestLevel.Play(null);
		AndroidAdMobController ads = Singletone<AndroidAdMobController>.instance;
		level.Hud.OnPauseButton();
		Host.Step(1);
		Assert.True(ads.IsInited);
		GoogleMobileAdBanner banner = ads.Banners.Values.Single();
		Assert.True(banner.IsOnScreen);
		level.Hud.PauseScreen.OnBackClicked();
		Assert.False(banner.IsOnScreen);
		level.Hud.OnPauseButton();
		Assert.True(banner.IsOnScreen);
		level.Hud.PauseScreen.OnBackClicked();
		// The keyword count is recorded here so the retry screen's banner can be shown not to set
		// the controller up a second time.
		int keywords = ads.Keywords.Count;

		// The retry screen's own banner; the controller is set up only once.
		level.Player.KillPlayer();
		Host.Step(20);
		Assert.Equal(2, ads.Banners.Count);
		Assert.Equal(keywords, ads.Keywords.Count);
		Assert.True(ads.Banners.Values.Last().IsOnScreen);

		level.Hud.RetryScreen.OnMainMenuButtonClicked();
		Host.Step(2);
		// Leaving through the retry screen's main-menu button must remove every banner, including
		// the pause screen's.
		Assert.Empty(ads.Banners);
	}
}
