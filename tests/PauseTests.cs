/*
 * Checks pausing in a campaign level and in a networked one. Key presses a key and steps one frame
 * so the menus react to it. The first test pauses, opens options, escapes back twice and quits;
 * the second shows that survival hides the objective help and that networked play keeps time
 * running.
 */
using UnityEngine;
using Xunit;

// Pause.
public class PauseTests : GameTest
{
	static void Key(KeyCode key)
	{
		Host.PressKey(key);
		Host.Step(1);
	}

	[Fact]
	public void PauseStopsTimeShowsTheObjectiveAndResumesOrQuits()
	{
		TestLevel.Choose(LevelType.CAMPAGIN, 0, 0);
		LevelScene.Level level = TestLevel.Play(null);
		PauseMenu pause = level.Hud.PauseScreen;
		level.Hud.OnPauseButton();
		Host.Step(1);
		Assert.True(pause.gameObject.activeSelf);
		Assert.False(level.Hud.gameObject.activeSelf || level.Input.gameObject.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(level.Objectives.CurrentObjective.ObjectiveText, pause.ObjectiveText.text);
		float alive = level.Player.TimeAlive;
		Host.Step(30);
		// With timeScale at 0, thirty frames leave the player's TimeAlive unchanged.
		Assert.Equal(alive, level.Player.TimeAlive);

		pause.OnOptionsClicked();
		Host.Step(1);
		Assert.Equal(0.5f, pause.OptionsMenu.SoundSlider.value);
		pause.OptionsMenu.SFXVolumeUpdated(0.25f);
		// Escape leaves options without storing the change: the 0.25 passed to SFXVolumeUpdated
		// does not reach SoundVolume, which stays 0.5.
		Key(KeyCode.Escape);
		Assert.True(pause.gameObject.activeSelf);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("SoundVolume"));

		Key(KeyCode.Escape);
		Assert.True(level.Hud.gameObject.activeSelf && level.Input.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Key(KeyCode.Escape);
		Assert.True(pause.gameObject.activeSelf);
		pause.OnBackClicked();
		// Losing focus while paused keeps the pause screen open.
		Host.Broadcast("OnApplicationFocus", false);
		Assert.True(pause.gameObject.activeSelf);

		pause.OnQuitClicked();
		Assert.True(pause.QuitMenu.gameObject.activeSelf);
		pause.QuitMenu.OnQuit();
		Host.Step(2);
		Assert.Equal(TestLevel.MainMenuLevel, Application.loadedLevelName);
		// Quitting to the main menu sets timeScale back to 1.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void SurvivalPauseHasNoObjectiveAndNetworkedPlayNeverStops()
	{
		LevelScene.Level level = TestLevel.Play(null);
		level.Hud.OnPauseButton();
		Assert.False(level.Hud.PauseScreen.ObjectiveHelp.activeSelf);

		// Reset clears the host before the networked level loads.
		Host.Reset();
		level = TestLevel.PlayNetworked(true);
		Host.Broadcast("OnApplicationFocus", false);
		Assert.True(level.Hud.gameObject.activeSelf);
		level.Hud.OnPauseButton();
		Assert.True(level.Hud.PauseScreen.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}
}
