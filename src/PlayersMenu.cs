/*
 * Entry screen between single player and LAN play. Opening it drops any live connection. Single
 * player slides to PlayMenu, while multiplayer readies the lobby, starts the LAN search and shows
 * the connecting screen. runInBackground is set to true only here, for the multiplayer path.
 */
using UnityEngine;

public class PlayersMenu : BackMenu
{
	public BackMenu PlayMenu;
	public LANNetworkController LANController;
	public GameObject ConnectingScreen;
	
	public void OnEnable()
	{
		if(Network.isClient || Network.isServer)
			Network.Disconnect(200);

		Application.runInBackground = false;
	}
	
	public void SinglePlayerClicked()
	{
		MonoSingleton<MenuTransitionManager>.instance.StartTransition(PlayMenu.transform, transform, MenuTransitionType.FORWARD);
		Application.runInBackground = false;
	}

	// Load LAN Search here
	public void MultiplayerClicked()
	{
		MonoSingleton<MultiplayerLobby>.instance.InitLobby();
		LANController.StartSearching();
		MonoSingleton<MenuTransitionManager>.instance.StartTransition(ConnectingScreen.transform, transform, MenuTransitionType.FORWARD);
		Application.runInBackground = true;
	}
}
