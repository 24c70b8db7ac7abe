using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void MainMenuLoadsSavedProgressOnceAndShowsScrap()
	{
		PlayerPrefs.SetInt("CurrentScrap", 1234);
		PlayerPrefs.Save();
		Host.Reset();

		Assert.Equal(0, Program.Main(new string[] { SaveFolder }));
		MainMenu menu = Object.FindObjectOfType<MainMenu>();
		Assert.Equal("1234", menu.ScrapLabel.text);
		Host.PressKey(KeyCode.Escape);
		Host.Step(1);
		Assert.True(Host.QuitCalled);

		// A second visit keeps what the first one loaded and resumes at the play menu.
		Singleton<GlobalData>.Instance.CurrentScrap = 5;
		Application.LoadLevel(MainMenuScene.Name);
		Host.Step(1);
		Assert.Null(Object.FindObjectOfType<MainMenu>());
		Assert.Equal("5", Object.FindObjectOfType<PlayMenu>().ScrapLabel.text);
	}
}
