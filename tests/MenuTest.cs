// Base of the main-menu tests: the main menu scene loaded as the start loads it, its menus reached through the
// fields the scene joins them by, clicks that play their screen transition to the end, and saved metrics.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

public abstract class MenuTest : GameTest
{
	protected MainMenu Menu;

	protected MenuTest()
	{
		// The store and ad plugins' run-wide statics, as a new program start has them.
		typeof(InAppPurchasingManager).GetField("_isInited", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		AdColony.OnV4VCResult = null;
		AdColony.OnAdAvailabilityChange = null;
		AndroidMessage.Shown.Clear();
	}

	protected void Open()
	{
		Host.RegisterScene(MainMenuScene.Name, delegate { Menu = MainMenuScene.Build().GetComponent<MainMenu>(); });
		Program.Register();
		Application.LoadLevel(MainMenuScene.Name);
		Host.Step(1);
	}

	// Calls the handler a button names and plays the screen transition it starts to its end.
	protected static void Click(Action handler)
	{
		handler();
		Host.Step(32);
	}

	protected void SaveMetrics(string lines)
	{
		File.WriteAllText(Path.Combine(SaveFolder, "metrics.met"), "Global\n" + lines);
	}

	protected static T Find<T>(Component root) where T : Component
	{
		return root.GetComponentsInChildren<T>(true)[0];
	}

	protected static GlobalData Data { get { return Singleton<GlobalData>.Instance; } }
	protected static AndroidInAppPurchaseManager Billing { get { return Singletone<AndroidInAppPurchaseManager>.instance; } }
	protected PlayMenu Play { get { return (PlayMenu)Menu.PlayMenu; } }
	protected ModeMenu Mode { get { return (ModeMenu)Play.LevelSelectScreen; } }
	protected LevelSelect Select { get { return Mode.LevelSelect; } }
	protected LevelSelectButtonHandler Levels { get { return Select.LevelSelectButtonHandler; } }
	protected LevelInfoPanel Info { get { return Levels.InfoPanel; } }
	protected EquipMenu Equip { get { return (EquipMenu)Play.EquipScren; } }
	protected WeaponInfoPanel WeaponInfo { get { return Find<WeaponInfoPanel>(Equip); } }
	protected BuyScrapScreen Store { get { return WeaponInfo.ScrapScreen; } }
	protected SkillsMenu Skills { get { return (SkillsMenu)Play.SkillsMenu; } }
	protected SkillsInfoPanel SkillInfo { get { return Find<SkillsInfoPanel>(Skills); } }
	protected AppearanceMenu Appearance { get { return (AppearanceMenu)Play.AppearanceMenu; } }
	protected HatSelectButtonPanel HatPanel { get { return Find<HatSelectButtonPanel>(Appearance.HatMenu); } }
	protected OptionsMenu Options { get { return (OptionsMenu)Menu.OptionsMenu; } }

	protected void OpenLevelSelect(bool campaign)
	{
		Open();
		Click(Menu.SinglePlayerClicked);
		Click(Play.OnPlayButton);
		Click(campaign ? (Action)Mode.OnCampaginClicked : Mode.OnSurvivalClicked);
	}

	protected void OpenStore()
	{
		Open();
		Click(Menu.SinglePlayerClicked);
		Click(Play.OnEquipButton);
		Click(WeaponInfo.LaunchBuy);
	}

	protected void OpenHats()
	{
		Open();
		Click(Menu.SinglePlayerClicked);
		Click(Play.OnAppearanceButton);
		Click(Appearance.OnHatClicked);
	}
}
