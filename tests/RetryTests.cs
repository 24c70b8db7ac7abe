/*
 * Plays a level to its end and checks the retry screen and what the run leaves saved. Each fact
 * plays a level through TestLevel, then kills the player or completes the level. It steps frames
 * with Host so the screen can fill in, then reads the screen's labels and GlobalData. Retry hands
 * back the HUD of the reloaded scene, so code after it must use the returned HUD. Saved progress
 * is read back by resetting the host and loading GlobalData again.
 */
using UnityEngine;
using Xunit;

// End of a run.
public class RetryTests : GameTest
{
	/// <summary>
	/// Reads the UILabel on the same object as the counter; each counter checked here carries one.
	/// </summary>
	static string Text(Component counter)
	{
		return counter.GetComponent<UILabel>().text;
	}

	// Retry reloads the level; the new level's HUD.
	static Hud Retry(Hud hud)
	{
		// One frame is stepped before the click and one after it, and the HUD is then read from
		// the singleton rather than taken from the argument.
		Host.Step(1);
		hud.RetryScreen.OnRetryButtonClicked();
		Host.Step(1);
		return MonoSingleton<Hud>.instance;
	}

	[Fact]
	public void DeathShowsTheRunSavesItAndMainMenuLeaves()
	{
		// These are the saved starting values, so the totals read back below are 100 + 2 = 102
		// scrap and 45 + 3 = 48 XP.
		PlayerPrefs.SetInt("CurrentScrap", 100);
		PlayerPrefs.SetInt("Exp", 45);
		TestLevel.Choose(LevelType.SURVIVAL, 0, 3);
		LevelScene.Level level = TestLevel.Play(null);
		GlobalData global = Singleton<GlobalData>.Instance;
		// These 10 kills go straight into the stored metrics, not through the run. They add to the
		// saved total (10 + 3 = 13) but give no XP, which grows only by the run's 3 kills.
		global.PlayerStats.MetricStats.IncreaseMetric("kills", 10);
		TestLevel.Kill(level, EnemyType.ZOMBIE, 3);
		level.Player.CollectScrap(2);
		// The 90 frames alive before the death give the run the time the screen shows as 00:00:01.
		Host.Step(90);
		level.Player.KillPlayer();
		Host.Step(20);
		RetryScreen retry = level.Hud.RetryScreen;
		Assert.True(retry.gameObject.activeSelf && retry.BloodSprite.activeSelf && retry.SurivialProgressBar.activeSelf);
		// Twenty frames after the death, the death is already counted and the level's stats are
		// recorded.
		Assert.Equal(1UL, global.PlayerStats.MetricStats.GetMetricValue("deaths"));
		LevelStat stat = global.Levels.Levels[0];
		Assert.Equal(3u, stat.BiggestStreak);
		Assert.Equal(level.Player.TimeAlive, stat.LongestRun);
		// With only one run recorded, the longest and shortest run hold the same time.
		Assert.Equal(stat.LongestRun, stat.ShortestRun);

		// The further 150 frames let the counters reach their final text; 3 kills meet the goal of
		// 3 chosen above, so the survival counter reads Completed.
		Host.Step(150);
		Assert.Equal("3", Text(retry.KillsText));
		Assert.Equal("2", Text(retry.ScrapCollectedText));
		Assert.Equal("00:00:01", Text(retry.TimeText));
		Assert.Equal("48 / 50", Text(retry.XPCounter));
		Assert.Equal("Completed", Text(retry.SurvivalCountUp));

		retry.OnMainMenuButtonClicked();
		Host.Step(2);
		Assert.Equal(TestLevel.MainMenuLevel, Application.loadedLevelName);
		// Leaving through the main menu loads the menu scene and puts the time scale back to 1.
		Assert.Equal(1f, Time.timeScale);

		// All of it was saved: a new start reads it back.
		Host.Reset();
		NewRun();
		global = Singleton<GlobalData>.Instance;
		global.LoadData();
		Assert.Equal(13UL, global.PlayerStats.MetricStats.GetMetricValue("kills"));
		Assert.Equal(102u, global.CurrentScrap);
		Assert.Equal(48, global.Skills.Exp);
		Assert.Equal(3u, global.Levels.Levels[0].Kills);
		// Meeting the kill goal unlocked one level, and that unlock is read back too.
		Assert.Equal(1, global.Levels.LevelsUnlocked);
	}

	[Fact]
	public void ASurvivalRunWithoutAStoredStatOfItsLevelIsStillSaved()
	{
		// A client whose last pick was campaign level 15 joins a survival game: the lobby sets only the mode and level.
		TestLevel.Choose(LevelType.CAMPAGIN, 14, 3);
		// SelectedLevel stays 14 and SelectedLevelData stays the campaign entry, whose goal of 3
		// kills the counter below reads.
		Singleton<GlobalData>.Instance.LevelMode = LevelType.SURVIVAL;
		Singleton<GlobalData>.Instance.CurrentLevel = "Survival1";
		LevelScene.Level level = TestLevel.Play(null);
		TestLevel.Kill(level, EnemyType.ZOMBIE, 1);
		level.Player.KillPlayer();
		Host.Step(150);
		// The single kill is still saved as 1 XP, and the counter shows it against the campaign
		// entry's goal: 1 / 3.
		Assert.Equal(1, PlayerPrefs.GetInt("Exp"));
		Assert.Equal("1 / 3", Text(level.Hud.RetryScreen.SurvivalCountUp));
	}

	[Fact]
	public void XpLevelsUpToThirtyAndNoFurther()
	{
		// Starting at level 28 puts the top level of 30 two level-ups away.
		PlayerPrefs.SetInt("PlayerLevel", 28);
		Hud hud = TestLevel.Play(null).Hud;
		SkillsStats skills = Singleton<GlobalData>.Instance.Skills;
		foreach (string metric in new string[] { "kills", "sprinter_zombie_kills", "beefcake_zombie_kills", "bomber_zombie_kills" })
			hud.HUDPlayer.Metrics.IncreaseMetric(metric, 2);
		hud.HUDPlayer.Metrics.IncreaseMetric("boos_zombie_kills", 22);
		hud.HUDPlayer.KillPlayer();
		Host.Step(20);
		// 2 + 2 + 2*4 + 2*2 + 22*250 = 5516 XP; levels 28 and 29 need 1450 and 1500; 30 is the top.
		Assert.Equal(30, skills.Level);
		// 5516 − 1450 − 1500 = 2566: the XP past the last level-up stays in Exp, even at the top
		// level.
		Assert.Equal(2566, skills.Exp);
		// The long wait lets the XP counter run through both level-ups before its text is read.
		Host.Step(3300);
		Assert.True(hud.RetryScreen.XPCounter.LevelUp.activeSelf);
		Assert.Equal("MAXED OUT!    ", Text(hud.RetryScreen.XPCounter));

		// On the retried level, 10 more kills add 10 to 2566 while the level stays at 30;
		// ShowRetry(false) brings up the screen without killing the player.
		hud = Retry(hud);
		hud.HUDPlayer.Metrics.IncreaseMetric("kills", 10);
		hud.ShowRetry(false);
		Assert.Equal(30, skills.Level);
		Assert.Equal(2576, skills.Exp);
		Assert.Equal("MAXED OUT!    ", Text(hud.RetryScreen.XPCounter));
	}

	[Fact]
	public void SurvivalUnlocksTheNextLevelOnceItsKillsAddUp()
	{
		// The goal of 5 kills is reached only by the two runs together: 3 + 2.
		TestLevel.Choose(LevelType.SURVIVAL, 0, 5);
		LevelScene.Level level = TestLevel.Play(null);
		GlobalData global = Singleton<GlobalData>.Instance;
		TestLevel.Kill(level, EnemyType.ZOMBIE, 3);
		// The 120 frames alive make the first run the longer one; the second run dies with no
		// wait.
		Host.Step(120);
		level.Player.KillPlayer();
		Host.Step(200);
		// After 3 of 5 kills, nothing is unlocked yet.
		Assert.Equal(0, global.Levels.LevelsUnlocked);
		Assert.Equal("3 / 5", Text(level.Hud.RetryScreen.SurvivalCountUp));
		float firstRun = global.Levels.Levels[0].LongestRun;

		Hud hud = Retry(level.Hud);
		TestLevel.Kill(TestLevel.Current, EnemyType.ZOMBIE, 2);
		hud.HUDPlayer.KillPlayer();
		Host.Step(200);
		LevelStat stat = global.Levels.Levels[0];
		Assert.Equal(1, global.Levels.LevelsUnlocked);
		// The biggest streak keeps the first run's 3, while the unlock counts the kills of both
		// runs.
		Assert.Equal(3u, stat.BiggestStreak);
		Assert.Equal(firstRun, stat.LongestRun);
		Assert.True(stat.ShortestRun < firstRun);
		// Kills that just reach the goal complete it, as they unlock the next level.
		Assert.Equal("Completed", Text(hud.RetryScreen.SurvivalCountUp));
		Assert.True(hud.RetryScreen.SurvivalCountUp.LockAnimator.enabled);

		// A level whose goal was reached shows it done at once.
		hud = Retry(hud);
		hud.ShowRetry(false);
		Assert.Equal("Completed", Text(hud.RetryScreen.SurvivalCountUp));
		Assert.False(hud.RetryScreen.SurvivalCountUp.Lock.activeSelf);
	}

	[Fact]
	public void CampaignUnlocksOnCompletionAndOffersTheNextLevel()
	{
		TestLevel.Choose(LevelType.CAMPAGIN, 0, 0);
		Hud hud = TestLevel.Play(null).Hud;
		GlobalData global = Singleton<GlobalData>.Instance;
		hud.HUDPlayer.KillPlayer();
		// A death in a campaign level shows the lose text and a retry button but no next-level
		// button, and unlocks nothing.
		Host.Step(20);
		RetryScreen retry = hud.RetryScreen;
		Assert.Equal(global.SelectedLevelData.LoseText, retry.MessageText.text);
		Assert.True(retry.RetryButton.gameObject.activeSelf && retry.CampaginText.activeSelf);
		Assert.False(retry.NextLevelButton.gameObject.activeSelf);
		Assert.Equal(0, global.CampaginLevels.LevelsUnlocked);

		hud = Retry(hud);
		// CompletedLevel ends the level as won; a frame later the screen shows the win text, hides
		// retry, offers the next level and raises LevelsUnlocked from 0 to 1.
		hud.CompletedLevel();
		Host.Step(1);
		retry = hud.RetryScreen;
		Assert.Equal("Mission Complete!!!", retry.SuccessStatusLabel.text);
		Assert.Equal(global.SelectedLevelData.WinText, retry.MessageText.text);
		Assert.False(retry.RetryButton.gameObject.activeSelf);
		Assert.True(retry.NextLevelButton.gameObject.activeSelf);
		Assert.Equal(1, global.CampaginLevels.LevelsUnlocked);

		// The next-level button moves SelectedLevel from 0 to 1 and loads that level's scene,
		// Campaign2.
		retry.OnNextLevelClicked();
		Host.Step(1);
		Assert.Equal(1, global.SelectedLevel);
		Assert.Equal("Campaign2", Application.loadedLevelName);
	}
}
