/*
 * Level select menu that shows levels in pages of twelve buttons. `InitLevelDataList` must run
 * before the menu is enabled, because `OnEnable` reads the level list and saved stats to open the
 * page holding the furthest unlocked level. Page changes re-apply the unlock state, rebuild the
 * buttons and select a sensible one. On a server the chosen level is sent to the lobby by RPC.
 */
using UnityEngine;

public class LevelSelect : BackMenu {

    public LevelSelectButtonHandler LevelSelectButtonHandler;
    public MultiplayerLobbyMenu MultiplayerLobbyMenu;
    
    public LevelPageSelectHandler PageHandler;
    public GameObject LevelLoader;

    public GameObject SurvivalLevelProgress;

    public int CurrentIndex {get; set;}
    

    public LevelStats LevelStats;
    public LevelDataList LevelData  {get; set;}


    public void InitLevelDataList(LevelDataList levelData, LevelStats savedLevelStats)
    {
        LevelData = levelData;
        MultiplayerLobbyMenu.Levels = levelData;
        LevelStats = savedLevelStats;
        LevelData.InitUnlockedLevels(savedLevelStats.LevelsUnlocked, savedLevelStats.Levels.ToArray());

        // Survival swaps the page tabs for a survival progress display.
        if(Singleton<GlobalData>.Instance.LevelMode == LevelType.SURVIVAL)
        {
            PageHandler.gameObject.SetActive(false);
            SurvivalLevelProgress.SetActive(true);
        }
        else
        {
            SurvivalLevelProgress.SetActive(false);
            PageHandler.gameObject.SetActive(true);
        }
    }

	public void OnEnable ()
    {
        System.Collections.Generic.List<LevelData> neededLevelData = new System.Collections.Generic.List<LevelData>();
        neededLevelData.AddRange(LevelData.LevelData);

        int totalLevelsUnlocked = LevelStats.LevelsUnlocked;
        // Opens the page of the furthest unlocked level; for example, 14 unlocked gives page 1 and
        // button 2.
        int maxPage = totalLevelsUnlocked / 12;
        int selectedIndex = totalLevelsUnlocked % 12;

        // At most three pages are used, so anything beyond page 2 opens page 2 on its last button.
        // Survival always stays on page 0.
        if(maxPage > 2)
        {
            maxPage = 2;
            selectedIndex = 11;
        }
        else if(maxPage > 0 && Singleton<GlobalData>.Instance.LevelMode == LevelType.SURVIVAL)
        {
            maxPage = 0;
            selectedIndex = 11;
        }

        // The final page may be partial; for example, 30 levels on page 2 gives 6 buttons.
        int remainingLevels = LevelData.LevelData.Length - (12 * maxPage);

         int amount = Mathf.Min(12,  remainingLevels);

        LevelSelectButtonHandler.InitButtons(neededLevelData.GetRange(maxPage * 12, amount).ToArray(), maxPage);
        LevelSelectButtonHandler.SelectButton(selectedIndex);

        PageHandler.InitPage(maxPage);
	}

    public void SetPage(int pageIndex)
    {
        int totalLevelsUnlocked = LevelStats.LevelsUnlocked;

        // Unlock state is re-applied before the buttons are rebuilt so that they show current lock
        // icons.
        LevelData.InitUnlockedLevels(totalLevelsUnlocked, LevelStats.Levels.ToArray());
        InitPage(pageIndex);

        // Selects the furthest unlocked button on this page, clamped to 0–11. For example, 5
        // unlocked on page 1 gives -7, which selects button 0; 15 unlocked on page 1 selects
        // button 3.
        if(totalLevelsUnlocked >= pageIndex * 12 + 11)
        {
            LevelSelectButtonHandler.SelectButton(11);
        }
        else
        {
            int selectedIndex = totalLevelsUnlocked - (pageIndex * 12);

            if(selectedIndex > 11)
            {
                LevelSelectButtonHandler.SelectButton(11);
            }
            else if(selectedIndex < 0)
            {
                LevelSelectButtonHandler.SelectButton(0);
            }
            else
            {
                LevelSelectButtonHandler.SelectButton(selectedIndex);
            }
        }
    }

    public void InitPage(int pageIndex)
    {
        System.Collections.Generic.List<LevelData> neededLevelData = new System.Collections.Generic.List<LevelData>();
        neededLevelData.AddRange(LevelData.LevelData);  

        int remainingLevels = LevelData.LevelData.Length - (12 * pageIndex);

        int amount = Mathf.Min(12, remainingLevels);

        LevelSelectButtonHandler.InitButtons(neededLevelData.GetRange(pageIndex * 12, amount).ToArray(), pageIndex);

        PageHandler.InitPage(pageIndex);
    }

    public void JoinGameLobby(string levelName)
    {
        MultiplayerLobby lobby = MultiplayerLobby.instance;

        // Sets the level locally and sends the same name and mode as an int to all other peers,
        // then moves to the lobby menu.
        lobby.SetLevel(levelName,  (int) Singleton<GlobalData>.Instance.LevelMode);
        lobby.networkView.RPC("SetLevel", RPCMode.Others, levelName,  (int) Singleton<GlobalData>.Instance.LevelMode);
        MenuTransitionManager.instance.StartTransition(MultiplayerLobbyMenu.RootTransform, RootTransform,MenuTransitionType.FORWARD, MultiplayerLobbyMenu.TitleTransform, TitleTransform);
    }

    public void OnDisconnectedFromServer(NetworkDisconnection info) 
    {
        gameObject.SetActive(false);   
    }

    private void UpdateGlobalLevelData(int index, LevelData data)
    {
        Singleton<GlobalData>.Instance.SelectedLevel = index;
        Singleton<GlobalData>.Instance.SelectedLevelData = data;
    }
}
