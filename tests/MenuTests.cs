// Main menu: navigation, the play menu, options, statistics, credits and deleting the saved data.
using System;
using UnityEngine;
using Xunit;

public class MenuTests : MenuTest
{
	[Fact]
	public void NavigationMovesBetweenScreensAndHidesTheOldOne()
	{
		Open();
		Menu.SinglePlayerClicked();
		// Ten steps land mid-transition, so the play screen is still sliding in between x 1 and
		// 19; the transition is over after 32 steps in all.
		Host.Step(10);
		Assert.InRange(Play.transform.position.x, 1f, 19f);
		Menu.OnStatsMenu(); // ignored while a transition runs
		Host.Step(22);
		Assert.False(Menu.StatsMenu.gameObject.activeSelf);
		Assert.Equal(Vector3.zero, Play.transform.position);
		// After a move the old screen and its title are hidden and the new screen's title is
		// shown.
		Assert.False(Menu.gameObject.activeSelf);
		Assert.False(Menu.TitleTransform.parent.gameObject.activeSelf);
		Assert.True(Play.TitleTransform.parent.gameObject.activeSelf);

		Host.PressKey(KeyCode.Escape); // Escape on a screen goes back
		Host.Step(32);
		Assert.True(Menu.gameObject.activeSelf);
		Assert.False(Play.gameObject.activeSelf);
		// Escape on a screen other than the main menu goes back without quitting.
		Assert.False(Host.QuitCalled);

		// Stats, credits and options each open from the main menu and return to it through their
		// back handler, hiding the screen they leave.
		BackMenu[] screens = { Menu.StatsMenu, Menu.CreditsMenu, Menu.OptionsMenu };
		Action[] opens = { Menu.OnStatsMenu, Menu.OnCreditsMenu, Menu.OnOptionsMenu };
		for (int i = 0; i < screens.Length; i++)
		{
			Click(opens[i]);
			Assert.True(screens[i].gameObject.activeSelf);
			Assert.False(Menu.gameObject.activeSelf);
			Click(screens[i].OnBackClicked);
			Assert.True(Menu.gameObject.activeSelf);
			Assert.False(screens[i].gameObject.activeSelf);
		}

		// Back from a level after a disconnect: straight to the play menu.
		GlobalData.GotDisconnected = true;
		// Loading the menu after a disconnect opens straight on the play menu and clears the flag.
		Application.LoadLevel(MainMenuScene.Name);
		Assert.False(Menu.gameObject.activeSelf);
		Assert.True(Play.gameObject.activeSelf);
		Assert.False(GlobalData.GotDisconnected);
	}

	[Fact]
	public void PlayMenuShowsEquipmentAndProgress()
	{
		PlayerPrefs.SetInt("CurrentScrap", 420);
		PlayerPrefs.SetInt("PlayerLevel", 5);
		PlayerPrefs.SetInt("Exp", 120);
		PlayerPrefs.SetInt("SmartsSkills", 2);
		PlayerPrefs.SetString("Weapon1", "Taipan 919");
		SaveMetrics("kills\t77\n");
		Open();
		Click(Menu.SinglePlayerClicked);
		Assert.Equal("420", Play.ScrapLabel.text);
		Assert.Equal("77", Play.KillsLabel.text);
		Assert.Equal("5", Play.LevelLabel.text);
		// Level 5 with 120 XP shows "120 / 300".
		Assert.Equal("120 / 300", Play.Exp.text);
		// Level 5 gives 5 points and Smarts 2 has cost 1 + 2, leaving 2.
		Assert.Equal("2", Play.SkillPoints.text);
		WeaponPanel panel = Play.WeaponPanel;
		Assert.Equal("Softball Bat", panel.Primary.NameLabel.text);
		Assert.Equal("Taipan 919", panel.Weapon1.NameLabel.text);
		Assert.Equal("Blunderbuss", panel.Weapon2.NameLabel.text);
		Assert.Equal("Grenade", panel.SpecialItem.NameLabel.text);
		Assert.Same(panel.SecondaryWeapons.WeaponsDataList[2].WeaponPrefab.GetComponent<SpriteRenderer>().sprite, panel.Weapon1.WeaponSprite.sprite);
		// The panel shows the secondary weapon sprite at a scale of 200.
		Assert.Equal(200f, panel.Weapon1.WeaponSprite.transform.localScale.x);

		// At the top level the XP label reads MAX.
		Data.Skills.Level = 30;
		// The play menu refreshes its labels when the equip screen is left, so the raised level
		// shows only after this round trip.
		Click(Play.OnEquipButton);
		Click(Equip.OnBackClicked);
		Assert.Equal("MAX", Play.Exp.text);
		Assert.Equal("30", Play.LevelLabel.text);
	}

	[Fact]
	public void OptionsSetVolumesAndSticksAndSaveOnLeaving()
	{
		PlayerPrefs.SetFloat("MusicVolume", 1.5f);
		PlayerPrefs.SetFloat("SoundVolume", 0.5f);
		Open();
		AudioSource music = Options.MusicController.audio;
		Assert.True(music.isPlaying);
		Assert.Equal(0.75f, music.volume); // the scene's 0.5 at the saved 1.5
		Click(Menu.OnOptionsMenu);
		// Sliders read the saved value times the scene's 0.5: music 1.5 gives 0.75, sound 0.5
		// gives 0.25.
		Assert.Equal(0.75f, Options.MusicSlider.value);
		Assert.Equal(0.25f, Options.SoundSlider.value);
		// Music volume follows the slider directly, while the saved value is the slider doubled:
		// 0.25 saves 0.5, and sound 0.4 saves 0.8.
		Options.MusicVolumeUpdated(0.25f);
		Options.SFXVolumeUpdated(0.4f);
		Assert.Equal(0.25f, music.volume);
		Assert.Equal(0.8f, Data.SoundVolume);

		InputToggle toggle = Find<InputToggle>(Options);
		// Dynamic sticks are the default and are marked red as the current choice.
		Assert.Equal(Color.red, toggle.DynamicButton.defaultColor);
		toggle.FixedPressed();
		Assert.Equal(Input_Type.FIXED_STICKS, Data.InputType);
		Assert.Equal(Color.red, toggle.FixedButton.defaultColor);
		Assert.Equal(Color.white, toggle.DynamicButton.defaultColor);
		Assert.Equal("Movement and attack sticks stay in the same position.", toggle.TextLabel.text);

		// Leaving options saves the volumes and the stick type, with FIXED_STICKS saved as 1.
		Click(Options.OnBackClicked);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("SoundVolume"));
		Assert.Equal(1, PlayerPrefs.GetInt("InputType"));
	}

	[Fact]
	public void InputToggleSwitchesTheStickPairOfAnInputController()
	{
		// The options screen inside a level joins the toggle to the level's InputController.
		LevelScene.Level level = TestLevel.Play(null);
		InputController input = level.Input;
		// Pause and open options inside the level; one step lets the options screen join its
		// toggle to the level's input.
		level.Hud.OnPauseButton();
		level.Hud.PauseScreen.OnOptionsClicked();
		Host.Step(1);
		InputToggle toggle = level.Hud.PauseScreen.OptionsMenu.GetComponentInChildren<InputToggle>();
		// Dynamic sticks show at start; each press shows one pair and hides the other.
		Assert.False(input.FixedLeftStick.activeSelf);
		toggle.FixedPressed();
		Assert.True(input.FixedLeftStick.activeSelf && input.FixedRightStick.activeSelf);
		Assert.False(input.DynamicLeftStick.activeSelf || input.DynamicRightStick.activeSelf);
		toggle.DynamicPressed();
		Assert.True(input.DynamicLeftStick.activeSelf && input.DynamicRightStick.activeSelf);
		Assert.False(input.FixedLeftStick.activeSelf || input.FixedRightStick.activeSelf);
	}

	[Fact]
	public void StatsScreenBuildsPanelsFromSavedMetrics()
	{
		SaveMetrics("kills\t12\ndeaths\t3\nobjects_destroyed\t4\nbarrels_destroyed\t5\nwindows_destroyed\t6\nmelee_kills\t8\n");
		PlayerPrefs.SetFloat("Sur2LongestRun", 3725.7f);
		Open();
		Click(Menu.OnStatsMenu);
		StatsGroup[] groups = Find<StatsScreen>(Menu.StatsMenu).StartPoint.GetComponentsInChildren<StatsGroup>();
		// Eight panels are built, and the first, Overall, has five rows.
		Assert.Equal(8, groups.Length);
		Assert.Equal("Overall", groups[0].Title.text);
		StatsObject[] rows = groups[0].GetComponentsInChildren<StatsObject>();
		// Objects Destroyed sums objects, barrels and windows, 4 + 5 + 6 = 15, and the longest run
		// of 3725.7 seconds reads 01:02:05.
		string[] expected = { "Zombies Kills:", "12", "Deaths:", "3", "Objects Destroyed:", "15", "Pick Ups Collected:", "0", "Longest Run:", "01:02:05" };
		Assert.Equal(5, rows.Length);
		for (int i = 0; i < rows.Length; i++)
		{
			Assert.Equal(expected[2 * i], rows[i].Title.text);
			Assert.Equal(expected[2 * i + 1], rows[i].Value.text);
			// Rows step down 10 units each, from -10 to -50 for five rows.
			Assert.Equal(-10f * (i + 1), rows[i].transform.localPosition.y);
		}
		// Each panel sits below the rows of the ones before it.
		Assert.Equal(-60f, groups[1].transform.localPosition.y);
		// The overall panel's rows end at -50, the next panel starts 10 lower at -60, and the one
		// after lies another 60 down.
		Assert.Equal(-120f, groups[2].transform.localPosition.y);
		Assert.Equal("Kills Type Breakdown", groups[4].Title.text);
		// The second row of the kills breakdown shows the 8 melee kills.
		Assert.Equal("8", groups[4].GetComponentsInChildren<StatsObject>()[1].Value.text);
	}

	[Fact]
	public void CreditsOpenTheirLinksAndScrollUntilDragged()
	{
		Open();
		Click(Menu.OnCreditsMenu);
		Credits credits = Menu.CreditsMenu.GetComponent<Credits>();
		credits.OnGooglePlusClicked();
		credits.OnFacebookClicked();
		credits.OnTwitterClicked();
		credits.OnGartelorClicked();
		// Each link handler passes its address to the host in the order clicked.
		Assert.Equal(new string[] { "https://plus.google.com/000000000000000000000/posts", "https://www.facebook.com/SampleGameMakers",
			"https://twitter.com/SampleGameMakers", "http://gamemakers.example/" }, Host.OpenedUrls);

		UIScrollView scroll = Menu.CreditsMenu.GetComponent<CreditsScroll>().Scroller;
		float y = scroll.transform.localPosition.y;
		Host.Step(10);
		// Left alone, the credits scroll 0.003 per step, so 10 steps move them 0.03.
		Assert.Equal(y + 0.03f, scroll.transform.localPosition.y, 4);
		scroll.isDragging = true;
		Host.Step(1);
		scroll.isDragging = false;
		// A drag stops the automatic scroll for good: the script disables itself and the position
		// stays put afterwards.
		Host.Step(2);
		y = scroll.transform.localPosition.y;
		Host.Step(10);
		Assert.Equal(y, scroll.transform.localPosition.y);
		Assert.False(Menu.CreditsMenu.GetComponent<CreditsScroll>().enabled);
	}

	[Fact]
	public void DeleteDataEmptiesThePlayerPrefs()
	{
		PlayerPrefs.SetInt("CurrentScrap", 300);
		Open();
		// Saving writes the stats and equipment keys, so there is something to delete.
		Data.SaveStatsData();
		Data.SaveEquipment();
		Assert.True(PlayerPrefs.HasKey("CurrentScrap") && PlayerPrefs.HasKey("Primary"));
		Menu.DeleteData();
		// Delete removes every key checked, including SurLevelsUnlocked, which the test never set
		// itself.
		Assert.False(PlayerPrefs.HasKey("CurrentScrap") || PlayerPrefs.HasKey("Primary") || PlayerPrefs.HasKey("SurLevelsUnlocked"));
	}
}
