// The multiplayer lobby: the host's list through connects, updates, ready flags and leaves, the lobby menu
// (weapons, hat, "Start Game!" only when all are ready), the host's level pick and the start on every peer. Remote
// peers are played through Host.ConnectPlayer / DeliverRpc; what this process sends them is read from SentRpcs.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class NetworkLobbyTests : LanTest
{
	MainMenu menu;
	MultiplayerLobbyMenu lobbyMenu;

	NetworkView LobbyView
	{
		get { return MultiplayerLobby.instance.networkView; }
	}

	// The host: server started, the play menu's level select picks the first survival level, the lobby menu opens.
	void HostLobby()
	{
		menu = LanScene.LoadMainMenu();
		lobbyMenu = (MultiplayerLobbyMenu)((PlayMenu)menu.PlayMenu).MultiplayerLobby;
		Host.Step(1);
		menu.LANController.NetConnector.StartServer();
		Host.Step(40);
		PlayMenu play = (PlayMenu)menu.PlayMenu;
		play.OnPlayButton();
		Host.Step(40);
		play.RealLevelSelect.LevelSelectButtonHandler.InfoPanel.OnLevelStart();
		Host.Step(40);
	}

	void Join(NetworkPlayer player, string primary, string hat)
	{
		Host.DeliverRpc(LobbyView, "AddPlayer", player, player, "Name", primary, "Taipan 919", "Blunderbuss", "Health Kit", 3, 40, hat);
	}

	static List<string> SentTo(NetworkPlayer player)
	{
		List<string> names = new List<string>();
		foreach (Host.SentRpc rpc in Host.SentRpcs)
		{
			if (rpc.ToPlayer && rpc.Target == player)
			{
				names.Add(rpc.Name);
			}
		}
		return names;
	}

	[Fact]
	public void Lobby_HostPicksTheLevelPlayersReadyUpAndTheGameStarts()
	{
		HostLobby();
		Assert.True(lobbyMenu.gameObject.activeSelf);
		Assert.Equal("Survival1", lobbyMenu.LevelName.text);
		Assert.Equal("Survival1", LanScene.Sent("SetLevel").Args[0]);
		Assert.Equal("Softball Bat", lobbyMenu.WeaponPanels[0].Primary.NameLabel.text);
		Assert.Equal("Start Game!", lobbyMenu.StartText.text);

		MultiplayerLobby.instance.LobbyData[Network.player].Kills = 12;
		MultiplayerLobby.instance.LobbyData[Network.player].Level = 3;
		NetworkPlayer client = Host.ConnectPlayer();
		Assert.Equal(new string[] { "AddPlayer", "AddCurrentPlayerToList", "SetLevel" }, SentTo(client));
		// The list goes out as AddPlayer takes it from everyone: kills, then level.
		Host.SentRpc entry = Host.SentRpcs.Find(delegate(Host.SentRpc rpc) { return rpc.Target == client && rpc.Name == "AddPlayer"; });
		Assert.Equal(new object[] { 12, 3 }, new object[] { entry.Args[6], entry.Args[7] });
		Join(client, "Chainsaw", "cowboy");
		Host.Step(1);
		Assert.Equal("Chainsaw", lobbyMenu.WeaponPanels[1].Primary.NameLabel.text);
		HatDataList hats = (HatDataList)Object.FindObjectOfType(typeof(HatDataList));
		Assert.Same(hats.FindHatData("cowboy").HatPrefab.GetComponent<SpriteRenderer>().sprite, lobbyMenu.WeaponPanels[1].GetComponent<AppearancePreview>().Hat.sprite);
		Assert.False(lobbyMenu.StartButton.isEnabled);

		Host.DeliverRpc(LobbyView, "UpdatePlayerReady", client, client, true);
		Host.Step(1);
		Assert.True(lobbyMenu.StartButton.isEnabled);
		lobbyMenu.StartMultiplayerGame();
		Assert.Equal("Survival1", Application.loadedLevelName);
		Assert.Equal(RPCMode.OthersBuffered, LanScene.Sent("StartClientGame").Mode);
		// The server's level spawns the host's player online and waits for the client's.
		Host.Step(1);
		Assert.Equal(Network.player, Object.FindObjectOfType<Hud>().HUDPlayer.Owner);
	}

	[Fact]
	public void ReadyGating_StartOnlyWhileEveryListedPlayerIsReady()
	{
		HostLobby();
		NetworkPlayer first = Host.ConnectPlayer();
		NetworkPlayer second = Host.ConnectPlayer();
		Join(first, "Softball Bat", "None");
		Join(second, "Softball Bat", "None");
		// Every peer's AddPlayer: a client that joins later hears of an earlier one from the host's list and again
		// from that one's buffered call, and lists it once.
		Join(second, "Softball Bat", "None");
		Host.DeliverRpc(LobbyView, "UpdatePlayerReady", first, first, true);
		Host.Step(1);
		Assert.Equal("Waiting For Players", lobbyMenu.StartText.text);
		Assert.False(lobbyMenu.StartButton.isEnabled);

		Host.DeliverRpc(LobbyView, "UpdatePlayerReady", second, second, true);
		Host.Step(1);
		Assert.True(lobbyMenu.StartButton.isEnabled);

		Host.DeliverRpc(LobbyView, "UpdatePlayerReady", first, first, false);
		Host.Step(1);
		Assert.False(lobbyMenu.StartButton.isEnabled);

		// The player who is not ready leaves: the rest may start, and the others hear of it.
		Host.DisconnectPlayer(first);
		Host.Step(1);
		Assert.Equal(new NetworkPlayer[] { Network.player, second }, MultiplayerLobby.instance.PlayerList);
		Assert.False(lobbyMenu.WeaponPanels[2].gameObject.activeSelf);
		Assert.True(lobbyMenu.StartButton.isEnabled);
		Assert.Equal(first, LanScene.Sent("RemovePlayer").Args[0]);
	}

	[Fact]
	public void ClientLobby_TakesTheHostsListAndLevelAndSendsItsReadyState()
	{
		menu = LanScene.LoadMainMenu();
		lobbyMenu = (MultiplayerLobbyMenu)((PlayMenu)menu.PlayMenu).MultiplayerLobby;
		Host.Step(1);
		menu.LANController.NetConnector.ConnectToNetwork("127.0.0.1");
		Host.Step(40);
		NetworkPlayer server = Network.connections[0];
		Join(server, "Chainsaw", "None");
		Host.DeliverRpc(LobbyView, "AddCurrentPlayerToList", server);
		Host.DeliverRpc(LobbyView, "SetLevel", server, "Survival3", 0);
		Assert.Equal(new NetworkPlayer[] { server, Network.player }, MultiplayerLobby.instance.PlayerList);
		Assert.Equal(Network.player, LanScene.Sent("AddPlayer").Args[0]);

		// Its play button opens the lobby: a ready toggle instead of the start button.
		((PlayMenu)menu.PlayMenu).OnPlayButton();
		Host.Step(40);
		Assert.Equal("Survival3", lobbyMenu.LevelName.text);
		Assert.Equal("Chainsaw", lobbyMenu.WeaponPanels[0].Primary.NameLabel.text);
		Assert.False(lobbyMenu.StartButton.gameObject.activeSelf);
		lobbyMenu.Toggle.OnButtonClicked();
		lobbyMenu.OnReadyClicked();
		Assert.Equal(new object[] { Network.player, true }, LanScene.Sent("UpdatePlayerReady").Args);

		// The host's start loads the level here.
		Host.DeliverRpc(LobbyView, "StartClientGame", server);
		Host.Step(1);
		Assert.Equal("Survival3", Application.loadedLevelName);
		Assert.Equal(new object[] { Network.player, false }, LanScene.Sent("UpdatePlayerReady").Args);
	}
}
