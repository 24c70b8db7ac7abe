// Stand-in for the Android plugin's Google Play games part (GooglePlayConnection, GPConnectionState,
// GooglePlayManager): a plain stand-in. There is no sign-in here: the connection stays disconnected,
// connect does nothing, and the manager's calls do nothing.
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public class GooglePlayConnection : Singletone<GooglePlayConnection>
{
	public static GPConnectionState state { get { return GPConnectionState.STATE_DISCONNECTED; } }

	public void connect()
	{
	}
}

public class GooglePlayManager : Singletone<GooglePlayManager>
{
	public void incrementAchievement(string achievementName, int numsteps) { }
	public void reportAchievement(string achievementName) { }
	public void submitScore(string leaderboardName, int score) { }
	public void loadAchievements() { }
	public void loadLeaderBoards() { }
	public void showAchivmentsUI() { }
	public void showLeaderBoardsUI() { }
	public void showLeaderBoard(string leaderboardName) { }
}
