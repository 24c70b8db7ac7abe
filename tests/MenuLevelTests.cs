// Mode and level select, and starting a level through the level loader.
using UnityEngine;
using Xunit;

public class MenuLevelTests : MenuTest
{
	/// <summary>
	/// Buttons are held as a base type, so each one is cast to reach the level button's labels and
	/// sprites.
	/// </summary>
	LevelSelectButton Button(int index)
	{
		return (LevelSelectButton)Levels.Buttons[index];
	}

	/// <summary>
	/// Inactive pages are included, so an index means the same page whether or not the page handler
	/// is shown.
	/// </summary>
	LevelPageButton Page(int index)
	{
		return Select.PageHandler.GetComponentsInChildren<LevelPageButton>(true)[index];
	}

	[Fact]
	public void CampaignSelectShowsTheNewestUnlockedLevel()
	{
		PlayerPrefs.SetInt("CampLevelsUnlocked", 14);
		PlayerPrefs.SetInt("Camp14Streak", 9);
		// 3725.7 seconds shows as 01:02:05: 3725 is one hour, two minutes and five seconds, and
		// the fraction is dropped.
		PlayerPrefs.SetFloat("Camp14ShortestRun", 3725.7f);
		PlayerPrefs.SetInt("Sur0Kills", 40);
		OpenLevelSelect(true);
		Assert.Equal(LevelType.CAMPAGIN, Data.LevelMode);
		Assert.True(Select.gameObject.activeSelf);
		Assert.True(Select.PageHandler.gameObject.activeSelf);
		Assert.False(Select.SurvivalLevelProgress.activeSelf);
		// Pages hold twelve levels (page 0 starts at "1", page 2 at "25"), so the page with level
		// index 14 starts at "13" and that level is its third button.
		Assert.Equal("13", Button(0).LevelName.text);
		Assert.Equal(14, Data.SelectedLevel);
		Assert.Same(Mode.CampaginLevels.LevelData[14], Data.SelectedLevelData);
		Assert.Equal("Campaign15", Info.LevelName.text);
		Assert.Equal("START", Info.StartBuyButtonLabel.text);
		Assert.Equal("Level 15 of Campaign", Info.Description.text);
		Assert.Equal("9", Info.BestStreak.text);
		Assert.Equal("01:02:05", Info.LongestStreak.text);
		// The page holding the selected level is tinted red; the others stay white.
		Assert.Equal(Color.red, Page(1).GetComponent<UIButton>().defaultColor);

		// The level after it is locked and does not start.
		Assert.True(Button(3).LockedSprite.gameObject.activeSelf);
		Assert.False(Button(3).LevelName.gameObject.activeSelf);
		// Button 3 on this page is level index 15, one past the newest unlocked index 14; clicking
		// it still selects it, but only to show it locked.
		Button(3).OnButtonClicked();
		Assert.Equal(15, Data.SelectedLevel);
		Assert.Equal("LOCKED", Info.StartBuyButtonLabel.text);
		Assert.Equal("?????", Info.Description.text);
		Assert.False(Info.StartButton.isEnabled);
		// With the start button disabled, starting does nothing and the loader stays hidden.
		Info.OnLevelStart();
		Assert.False(Select.LevelLoader.activeSelf);

		// Survival: one page, kills of the needed kills.
		Click(Select.OnBackClicked);
		Click(Mode.OnSurvivalClicked);
		Assert.Equal(LevelType.SURVIVAL, Data.LevelMode);
		Assert.False(Select.PageHandler.gameObject.activeSelf);
		Assert.True(Select.SurvivalLevelProgress.activeSelf);
		Assert.Equal(0, Data.SelectedLevel);
		Assert.Equal("Survival1", Info.LevelName.text);
		Assert.Equal("40 of 100", Info.NeededKills.text);
		// 40 saved kills of 100 needed fills the bar to 0.4.
		Assert.Equal(0.4f, Info.ProgressBar.value);
	}

	[Fact]
	public void LevelPagesSelectByUnlockedLevels()
	{
		PlayerPrefs.SetInt("CampLevelsUnlocked", 14);
		PlayerPrefs.SetInt("SurLevelsUnlocked", 12);
		PlayerPrefs.SetInt("Camp14Streak", 9);
		OpenLevelSelect(true);
		// A page before the newest level selects its last button, a later page its first.
		Page(0).OnButtonClicked();
		Assert.Equal("1", Button(0).LevelName.text);
		// Page 0 lies before the newest level, so its last button, index 11, is chosen.
		Assert.Equal(11, Data.SelectedLevel);
		Assert.Equal(Color.red, Page(0).GetComponent<UIButton>().defaultColor);
		Assert.Equal(Color.white, Page(1).GetComponent<UIButton>().defaultColor);
		Page(2).OnButtonClicked();
		Assert.Equal("25", Button(0).LevelName.text);
		Assert.Equal(24, Data.SelectedLevel);
		Assert.Equal("LOCKED", Info.StartBuyButtonLabel.text);
		Page(1).OnButtonClicked();
		Assert.Equal(14, Data.SelectedLevel);
		// Each level keeps its own stats whatever the page.
		Assert.Equal(9u, Mode.CampaginLevels.LevelData[14].BiggestStreak);
		Assert.Equal(0u, Mode.CampaginLevels.LevelData[2].BiggestStreak);

		// Everything done: the last page's last level; survival never leaves its one page.
		Data.CampaginLevels.LevelsUnlocked = MainMenuScene.CampaignLevels;
		Click(Select.OnBackClicked);
		Click(Mode.OnCampaginClicked);
		// With every campaign level unlocked, the last one, CampaignLevels - 1, is selected and
		// can start.
		Assert.Equal(MainMenuScene.CampaignLevels - 1, Data.SelectedLevel);
		Assert.Equal("START", Info.StartBuyButtonLabel.text);
		Click(Select.OnBackClicked);
		Click(Mode.OnSurvivalClicked);
		// Survival stays on the page starting at "1" and, with 12 saved as unlocked, selects index
		// 11.
		Assert.Equal("1", Button(0).LevelName.text);
		Assert.Equal(11, Data.SelectedLevel);
	}

	[Fact]
	public void StartingALevelLoadsItBehindTheLoader()
	{
		OpenLevelSelect(false);
		Info.OnLevelStart();
		Assert.Equal("Survival1", Data.CurrentLevel);
		Assert.False(Select.gameObject.activeSelf);
		Assert.True(Select.LevelLoader.activeSelf);
		// Time stops while the loader shows; one host step finishes the load, after which time
		// runs again and the main menu is gone.
		Assert.Equal(0f, Time.timeScale);
		UISlider bar = Select.LevelLoader.GetComponent<LevelLoader>().ProgressBar;
		Host.Step(1);
		Assert.Equal("Survival1", Application.loadedLevelName);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<PlayerManager>());
		Assert.Equal(0f, bar.value);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(UnityEngine.Object.FindObjectOfType<MainMenu>());
	}
}
