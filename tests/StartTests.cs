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
		MainMenu menu = null;
		Host.RegisterScene(MainMenuScene.Name, delegate { menu = MainMenuScene.Build().GetComponent<MainMenu>(); });

		Application.LoadLevel(MainMenuScene.Name);
		Host.Step(3);
		Assert.Equal("1234", menu.ScrapLabel.text);
		Host.PressKey(KeyCode.Escape);
		Host.Step(1);
		Assert.True(Host.QuitCalled);

		// A second visit keeps what the first one loaded and resumes at the play menu.
		Singleton<GlobalData>.Instance.CurrentScrap = 5;
		Application.LoadLevel(MainMenuScene.Name);
		Host.Step(1);
		Assert.Equal("5", menu.ScrapLabel.text);
		Assert.False(menu.gameObject.activeSelf);
		Assert.True(menu.ResumeMenu.gameObject.activeSelf);
	}
}
