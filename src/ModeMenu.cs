/*
 * Handles the mode buttons: each one sets GlobalData's LevelMode, fills the shared LevelSelect
 * with that mode's level list and saved progress, and makes this menu its PreviousMenu. It then
 * slides LevelSelect and its title in over this menu and its title.
 */
using UnityEngine;

public class ModeMenu : BackMenu
{
	public LevelSelect LevelSelect;
	public LevelDataList SurvivalLevels;
	public LevelDataList CampaginLevels;

	public void OnSurvivalClicked()
	{
		Singleton<GlobalData>.Instance.LevelMode = LevelType.SURVIVAL;
		
		LevelSelect.PreviousMenu = this.gameObject;
		LevelSelect.InitLevelDataList(SurvivalLevels, Singleton<GlobalData>.Instance.Levels);
		
		MonoSingleton<MenuTransitionManager>.instance.StartTransition(LevelSelect.RootTransform, RootTransform, MenuTransitionType.FORWARD, LevelSelect.TitleTransform, TitleTransform);
	}
	
	public void OnCampaginClicked()
	{
		Singleton<GlobalData>.Instance.LevelMode = LevelType.CAMPAGIN;
		
		LevelSelect.PreviousMenu = this.gameObject;
		LevelSelect.InitLevelDataList(CampaginLevels, Singleton<GlobalData>.Instance.CampaginLevels);
		
		MonoSingleton<MenuTransitionManager>.instance.StartTransition(LevelSelect.RootTransform, RootTransform, MenuTransitionType.FORWARD, LevelSelect.TitleTransform, TitleTransform);
	}
}
