/*
 * Keeps each networked player's lobby entry (name, loadout, kills, level, hat and ready flag) in
 * PlayerList in join order and in LobbyData by NetworkPlayer, and keeps the copies in step through
 * Unity's legacy RPCs. The host seeds the lists in OnServerInitialized. When a client connects,
 * the host sends it every existing entry, asks it to add itself and broadcast, and sends the
 * chosen level and mode. Each change sets Dirty, which a menu polls to redraw. The object survives
 * scene loads and destroys itself on disconnect; BeingGame loads the level on the host and tells
 * clients to do the same.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One player's lobby row; Ready is set by neither the constructor nor UpdateData, so it starts
/// false and is kept across updates.
/// </summary>
public class PlayerLobbyData
{
	public string PlayerName;
	public string PrimaryWeapon;
	public string SecondaryWeapon1;
	public string SecondaryWeapon2;
	public string SpecialItem;
	public string Hat;
	public int Level;
	public int Kills;

	public bool Ready;


	public PlayerLobbyData(string name, string primaryWeapon, string weapon1, string weapon2, string special, int kills, int level, string hat)
	{
		PlayerName = name;
		PrimaryWeapon = primaryWeapon;
		SecondaryWeapon1 = weapon1;
		SecondaryWeapon2 = weapon2;
		SpecialItem = special;
		Level = level;
		Kills = kills;
		Hat = hat;
	}

	public void UpdateData(string name, string primaryWeapon, string weapon1, string weapon2, string special, int kills, int level, string hat)
	{
		PlayerName = name;
		PrimaryWeapon = primaryWeapon;
		SecondaryWeapon1 = weapon1;
		SecondaryWeapon2 = weapon2;
		SpecialItem = special;
		Level = level;
		Kills = kills;
		Hat = hat;
	}
}



[RequireComponent(typeof(NetworkView))]
public class MultiplayerLobby : MonoSingleton<MultiplayerLobby>
{
	public string LevelName = "Burbs";
	/// <summary>
	/// LobbyData and PlayerList must hold the same players, because GetLobbyDataByIndex reaches the
	/// dictionary through the list.
	/// </summary>
	public Dictionary<NetworkPlayer, PlayerLobbyData> LobbyData = new Dictionary<NetworkPlayer, PlayerLobbyData>();
	public List<NetworkPlayer> PlayerList = new List<NetworkPlayer>();
	public bool GotDisconnected = false;

	/// <summary>
	/// Set by every change here and cleared by the reader, not by this class.
	/// </summary>
	public bool Dirty = false;

	

	public void InitLobby()
	{
		// With automatic state sync off, lobby data moves only through the explicit RPCs below.
		networkView.stateSynchronization = NetworkStateSynchronization.Off;
	}

	public void Awake()
	{
		// Kept across scene loads so the roster is still present after the level loads.
		DontDestroyOnLoad(this.gameObject);
	}

	public void AddMeToList()
	{
		// Unlike AddPlayer, there is no ContainsKey check, so Dictionary.Add throws if this player
		// is already a key.
		PlayerList.Add(Network.player);

		LobbyData.Add(Network.player, new PlayerLobbyData(
			"Name",
			Singleton<GlobalData>.Instance.PlayerEquipment.PrimaryWeapon,
			Singleton<GlobalData>.Instance.PlayerEquipment.Weapon1,
			Singleton<GlobalData>.Instance.PlayerEquipment.Weapon2,
			Singleton<GlobalData>.Instance.PlayerEquipment.SpecialItem,
			Convert.ToInt32(Singleton<GlobalData>.Instance.PlayerStats.MetricStats.GetMetricValue("kills")),
			Singleton<GlobalData>.Instance.Skills.Level,
			Singleton<GlobalData>.Instance.PlayerEquipment.Hat));

		Dirty = true;
	}

	public void OnConnectedToServer()
	{
		// A joining client starts empty; the host then refills it through AddPlayer calls sent
		// from OnPlayerConnected.
		PlayerList.Clear();
		LobbyData.Clear();
		GlobalData.GotDisconnected = false;
	}
	
	
	/// <summary>
	/// Called by the host on a newly connected client: the client adds itself locally, then sends
	/// AddPlayer buffered so later joiners also receive it.
	/// </summary>
	[RPC]
	public void AddCurrentPlayerToList()
	{
		// Add me to my list
		AddMeToList();

		// Send add me to everyone else's lists
		networkView.RPC("AddPlayer", RPCMode.OthersBuffered, Network.player, 
					   "Name",
					   Singleton<GlobalData>.Instance.PlayerEquipment.PrimaryWeapon,
	                   Singleton<GlobalData>.Instance.PlayerEquipment.Weapon1,
	                   Singleton<GlobalData>.Instance.PlayerEquipment.Weapon2,
	                   Singleton<GlobalData>.Instance.PlayerEquipment.SpecialItem,
	                   Convert.ToInt32(Singleton<GlobalData>.Instance.PlayerStats.MetricStats.GetMetricValue("kills")),
	                   Singleton<GlobalData>.Instance.Skills.Level,
					   Singleton<GlobalData>.Instance.PlayerEquipment.Hat);

		if(Network.isServer)
			LobbyData[Network.player].Ready = true;
	}

	public void UpdateCurrentPlayer()
	{
		// Applies the new loadout locally, then sends the same values buffered so players who join
		// later get the latest stats too.
		UpdatePlayer(Network.player, "Name",
					   Singleton<GlobalData>.Instance.PlayerEquipment.PrimaryWeapon,
	                   Singleton<GlobalData>.Instance.PlayerEquipment.Weapon1,
	                   Singleton<GlobalData>.Instance.PlayerEquipment.Weapon2,
	                   Singleton<GlobalData>.Instance.PlayerEquipment.SpecialItem,
	                   Convert.ToInt32(Singleton<GlobalData>.Instance.PlayerStats.MetricStats.GetMetricValue("kills")),
	                   Singleton<GlobalData>.Instance.Skills.Level,
					   	Singleton<GlobalData>.Instance.PlayerEquipment.Hat);

		networkView.RPC("UpdatePlayer", RPCMode.OthersBuffered, Network.player, "Name",
					   Singleton<GlobalData>.Instance.PlayerEquipment.PrimaryWeapon,
	                   Singleton<GlobalData>.Instance.PlayerEquipment.Weapon1,
	                   Singleton<GlobalData>.Instance.PlayerEquipment.Weapon2,
	                   Singleton<GlobalData>.Instance.PlayerEquipment.SpecialItem,
	                   Convert.ToInt32(Singleton<GlobalData>.Instance.PlayerStats.MetricStats.GetMetricValue("kills")),
	                   Singleton<GlobalData>.Instance.Skills.Level,
					   Singleton<GlobalData>.Instance.PlayerEquipment.Hat);

		if(Network.isServer)
			LobbyData[Network.player].Ready = true;
	}

	public void OnDisconnectedFromServer(NetworkDisconnection info)
	{
		GlobalData.GotDisconnected = true;
		
		PlayerList.Clear();
		LobbyData.Clear();
		Destroy(this.gameObject);
	}

	public PlayerLobbyData GetLobbyDataByIndex(int index)
	{
		// The index is a join-order position in PlayerList; an out-of-range index throws
		// ArgumentOutOfRangeException.
		return LobbyData[PlayerList[index]];
	}

	/// <summary>
	/// Runs on the host for the new player only: existing entries first, then the request to add
	/// itself, then the level; these calls go straight to that player and are not buffered.
	/// </summary>
	public void OnPlayerConnected(NetworkPlayer player)
	{
		// Send Entire List
		for(int i = 0; i < PlayerList.Count; ++i)
		{
			PlayerLobbyData data = GetLobbyDataByIndex(i);

			networkView.RPC("AddPlayer", player, PlayerList[i],
			                data.PlayerName,
			                data.PrimaryWeapon,
			                data.SecondaryWeapon1,
			                data.SecondaryWeapon2,
			                data.SpecialItem,
			                data.Kills,
			                data.Level,
			                data.Hat);	
		}

		// Adds client's player automatically to lobby
		networkView.RPC("AddCurrentPlayerToList", player);

		// RPC arguments are limited to a few types, so the LevelType is sent as an int and cast
		// back in SetLevel.
		networkView.RPC("SetLevel", player, LevelName, (int)Singleton<GlobalData>.Instance.LevelMode);
	}

	public void OnServerInitialized()
	{
		// Delete existing lists, need to be refilled as clients connect
		// Clean up happens in clients when reply from hosting gets to it
		PlayerList.Clear();
		LobbyData.Clear();

		// The host adds itself before any client connects, so it is first in PlayerList.
		AddMeToList();
		LevelName = Singleton<GlobalData>.Instance.CurrentLevel;
		GlobalData.GotDisconnected = false;
		

	}
	
	public void OnPlayerDisconnected(NetworkPlayer player)
	{
		RemovePlayer(player);
		// Removes the player locally, then tells the others with a buffered call so later joiners
		// drop the entry as well.
		networkView.RPC("RemovePlayer", RPCMode.OthersBuffered, player);
		Network.SetSendingEnabled(player, 0, false);
	}




	[RPC]
	public void StartClientGame()
	{
		Singleton<GlobalData>.Instance.CurrentLevel = LevelName;
		Application.LoadLevel(LevelName);
	}


	// RPCs Games with players
	[RPC]
	public void SetLevel(string levelName, int mode)
	{
		LevelName = levelName;
		Singleton<GlobalData>.Instance.CurrentLevel = levelName;
		Singleton<GlobalData>.Instance.LevelMode = (LevelType)mode;
		Dirty = true;
	}

	// Syncs playerlist
	[RPC]
	public void AddPlayer(NetworkPlayer player, string name, string primary, string weapon1, string weapon2, string special, int kills, int level, string hat)
	{
		// A joining client hears of an earlier one from the host's list and from its buffered call
		if(LobbyData.ContainsKey(player))
			return;

		PlayerList.Add (player);

		LobbyData.Add(player, new PlayerLobbyData(name, primary, weapon1, weapon2, special, kills, level, hat));

		Dirty = true;
	}

	// Update player stats, since after unlocking an item
	[RPC]
	public void UpdatePlayer(NetworkPlayer player, string name, string primary, string weapon1, string weapon2, string special, int kills, int level, string hat)
	{
		// Updates for unknown players are ignored, though Dirty is still set.
		if(LobbyData.ContainsKey(player))
			LobbyData[player].UpdateData(name, primary, weapon1, weapon2, special, kills, level, hat);

		Dirty = true;
	}

	// When a player readys up/down
	[RPC]
	public void UpdatePlayerReady(NetworkPlayer player, bool ready)
	{
		// The player must already be in LobbyData, or the indexer throws KeyNotFoundException.
		LobbyData[player].Ready = ready;
		Dirty = true;
	}

	public void SetPlayerReady(bool ready)
	{
		// Buffered, so players who join later also receive this player's current ready state.
		networkView.RPC("UpdatePlayerReady", RPCMode.OthersBuffered, Network.player, ready);
		LobbyData[Network.player].Ready = ready;
		Dirty = true;
	}

	[RPC]
	public void RemovePlayer(NetworkPlayer player)
	{
		PlayerList.Remove(player);
		LobbyData.Remove(player);
		Dirty = true;
	}

	// On Server-Side, loads the level
	public void StartServerGame()
	{
		Singleton<GlobalData>.Instance.CurrentLevel = LevelName;
		Application.LoadLevel(LevelName);
	}

	public void BeingGame()
	{
		StartServerGame();
		// The host loads first; the buffered call then makes each client, including later joiners,
		// load the same LevelName.
		networkView.RPC("StartClientGame", RPCMode.OthersBuffered);
	}
}
