/*
 * Fills the level info panel for the level picked in level select, showing stats, progress toward
 * the unlock kill count and a start button that works only when the level is unlocked. Starting
 * either goes to the multiplayer lobby on a server or switches to the level loader.
 */
using UnityEngine;

public class LevelInfoPanel : MonoBehaviour {

    public LevelData CurrentLevelData;
    public LevelSelect LevelSelectMenu;
    public UILabel StartText;
    public GameObject LevelInfoRoot;

    public UILabel LevelName;
    public UILabel Description;

    public UILabel NeededKills;
    public UILabel StartBuyButtonLabel;

    public UILabel BestStreak;
    public UILabel LongestStreak;
    public UIProgressBar ProgressBar;

    public SpriteRenderer LevelSprite;

    public UIButton StartButton;

    public void InitPanel(LevelData data)
    {
        StartText.gameObject.SetActive(false);
        LevelInfoRoot.SetActive(true);


        CurrentLevelData = data;

        BestStreak.text = data.BiggestStreak.ToString();

        // Survival shows the longest run and the kill count; other modes show the shortest run and
        // leave the needed-kills label unchanged.
        if(Singleton<GlobalData>.Instance.LevelMode == LevelType.SURVIVAL)
        {
            LongestStreak.text = TurnToTime(data.LongestStreak);
            NeededKills.text = data.ZombieKills + " of " +  data.UnlockData.NeededKills;
        }
        else
        {
            LongestStreak.text = TurnToTime(data.ShortestStreak);
        }

        // Progress is the kill ratio, capped at 1; for example, 30 of 50 kills gives 0.6.
        float value = (float)data.ZombieKills/data.UnlockData.NeededKills;

        if(value >= 1)
        {
            value = 1;
        }

        ProgressBar.value = value;

        LevelName.text = data.LevelName;

        // Locked levels hide their description and disable the start button.
        if(data.Unlocked)
        {

            StartBuyButtonLabel.text = "START";
            Description.text = data.LevelDescription;
            StartButton.isEnabled = true;
        }
        else
        {
            StartBuyButtonLabel.text = "LOCKED";
            Description.text = "?????";
            StartButton.isEnabled = false;
        }
    }

    public void OnLevelStart()
    {
        if(CurrentLevelData.Unlocked)
        {
            Singleton<GlobalData>.Instance.CurrentLevel = CurrentLevelData.LevelName;
            
            // A hosting server moves to the lobby with the chosen level. Otherwise the menu hides
            // and the `LevelLoader` object is activated, after `CurrentLevel` has been set.
            if(Network.isServer)
            {
                LevelSelectMenu.JoinGameLobby(CurrentLevelData.LevelName);
            }
            else
            {
                LevelSelectMenu.gameObject.SetActive(false);
                LevelSelectMenu.LevelLoader.SetActive(true);
            }

          
        }
        
    }

    /// <summary>
    /// Formats seconds as hh:mm:ss; in these custom formats the colon is copied literally. For
    /// example, 3725 gives hours 1, minutes 2, seconds 5, which becomes "01:02:05".
    /// </summary>
    public string TurnToTime(float toTime)
    {
        int hours = (int)Mathf.Floor(toTime / 3600);
        int minutes = (int)Mathf.Floor((toTime - hours * 3600) / 60);
        int seconds = ((int)toTime - (minutes * 60 + hours * 3600)) % 60;

        string hoursString = hours.ToString("00:");

        string minutesString = minutes.ToString("00:");
                    
        string secondsString = seconds.ToString("00");


        return hoursString + minutesString + secondsString;
    }

    public void ShowLeaderboard()
    {
        GooglePlayManager.instance.showLeaderBoard(CurrentLevelData.LeaderBoard);
    }
}
