/*
 * Main play hub. On enable it shows the equipped loadout and the player's scrap, kills, level,
 * experience and unused skill points. Its buttons slide to the equip, skills or appearance screen,
 * or to the next step of play, through MenuTransitionManager. Where Play leads depends on the
 * network role: a client goes to the lobby, a host picks a survival level, and offline play goes
 * to the level select screen. A disconnect hides this menu.
 */
using UnityEngine;
using System;

public class PlayMenu : BackMenu
{
	public BackMenu EquipScren;
	public BackMenu LevelSelectScreen;
	public BackMenu MultiplayerLobby;
	
	public LevelSelect RealLevelSelect;
	public LevelDataList SurvivalLevels;
	// Stuff on this screen
	
	public BackMenu SkillsMenu;
	public BackMenu AppearanceMenu;

	public WeaponPanel WeaponPanel;

	public UILabel ScrapLabel;
	public UILabel KillsLabel;
	public UILabel LevelLabel;
	public UILabel Exp;
	public UILabel SkillPoints;

	public void OnEnable()
	{
		// On the host, sending on group 0 is switched on for all players each time this menu
		// opens.
		if(Network.isServer)
			Network.SetSendingEnabled(0, true);

		WeaponPanel.InitPanel(
			Singleton<GlobalData>.Instance.PlayerEquipment.PrimaryWeapon,
			Singleton<GlobalData>.Instance.PlayerEquipment.Weapon1,
			Singleton<GlobalData>.Instance.PlayerEquipment.Weapon2,
			Singleton<GlobalData>.Instance.PlayerEquipment.SpecialItem);
		
		ScrapLabel.text = Singleton<GlobalData>.Instance.CurrentScrap.ToString();
		KillsLabel.text = Convert.ToInt32(Singleton<GlobalData>.Instance.PlayerStats.MetricStats.GetMetricValue("kills")).ToString();
		LevelLabel.text = Singleton<GlobalData>.Instance.Skills.Level.ToString();
		SkillPoints.text = Singleton<GlobalData>.Instance.Skills.CalculateUnusedSkillPoints().ToString();

		// Level 30 is the cap; from there the experience label shows MAX instead of a
		// current/needed fraction.
		if(Singleton<GlobalData>.Instance.Skills.Level < 30)
			Exp.text = Singleton<GlobalData>.Instance.Skills.Exp.ToString() + " / " + Singleton<GlobalData>.Instance.Skills.CalculateLevelEXP().ToString();
		else
			Exp.text = "MAX";
	}
	
	public void OnPlayButton()
	{
		// A client goes straight to the lobby; the host's SetLevel call supplies the level.
		if(Network.isClient)
		{
			MultiplayerLobby.PreviousMenu = this.gameObject;
			MonoSingleton<MenuTransitionManager>.instance.StartTransition(this.MultiplayerLobby.RootTransform, RootTransform, MenuTransitionType.FORWARD, this.MultiplayerLobby.TitleTransform, TitleTransform);
		}
		else if(Network.isServer)
		{
			// A host is always put in SURVIVAL here and shown only survival levels, without going
			// through ModeMenu.
			Singleton<GlobalData>.Instance.LevelMode = LevelType.SURVIVAL;
			
			RealLevelSelect.PreviousMenu = this.gameObject;
			RealLevelSelect.InitLevelDataList(SurvivalLevels, Singleton<GlobalData>.Instance.Levels);
			
			MonoSingleton<MenuTransitionManager>.instance.StartTransition(RealLevelSelect.RootTransform, RootTransform, MenuTransitionType.FORWARD, RealLevelSelect.TitleTransform, TitleTransform);
		}
		else
		{
			LevelSelectScreen.PreviousMenu = this.gameObject;
			MonoSingleton<MenuTransitionManager>.instance.StartTransition(LevelSelectScreen.RootTransform, RootTransform, MenuTransitionType.FORWARD, LevelSelectScreen.TitleTransform, TitleTransform);
		}
	}
	
	public void OnEquipButton()
	{
		MonoSingleton<MenuTransitionManager>.instance.StartTransition(EquipScren.RootTransform, RootTransform, MenuTransitionType.FORWARD, EquipScren.TitleTransform, TitleTransform);
	}
	
	public void OnSkillButton()
	{
		MonoSingleton<MenuTransitionManager>.instance.StartTransition(SkillsMenu.RootTransform, RootTransform, MenuTransitionType.FORWARD, SkillsMenu.TitleTransform, TitleTransform);
	}
	
	public void OnAppearanceButton()
	{
		MonoSingleton<MenuTransitionManager>.instance.StartTransition(AppearanceMenu.RootTransform, RootTransform, MenuTransitionType.FORWARD, AppearanceMenu.TitleTransform, TitleTransform);
	}


	public void OnDisconnectedFromServer(NetworkDisconnection info)
	{
		this.gameObject.SetActive(false);
	}
}
