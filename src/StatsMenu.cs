/*
 * Opens the Google Play leaderboard and achievement screens, asking the manager to load each set
 * before showing its UI.
 */
using UnityEngine;

public class StatsMenu : BackMenu 
{
    public void OnHighscoresClicked()
    {
        Singletone<GooglePlayManager>.instance.loadLeaderBoards();
        Singletone<GooglePlayManager>.instance.showLeaderBoardsUI();
    }

    public void OnAchievementsClicked()
    {
        Singletone<GooglePlayManager>.instance.loadAchievements();
        Singletone<GooglePlayManager>.instance.showAchivmentsUI();
    }
}
