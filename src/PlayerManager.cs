/*
 * Spawns and tracks the players of a level, locally or over the network, and drives the
 * end-of-level retry flow. Spawn points are the child transforms of this object, and each spawn
 * picks one at random and destroys it, so each point is used once. RemovePlayer, CompleteLevel and
 * RemoveNetworkPlayer take entries out of Players. Once the list is empty or the level is
 * complete, coroutines show the retry screen after a delay and then stop network group 0 traffic.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerManager : MonoSingleton<PlayerManager>
{
    public NetworkedGameController NetworkGameController;
    public Player PlayerPrefab;
    private List<Player> Players = new List<Player>();

    public void Start()
    {
        // The server, or an offline game, spawns its own player directly, while a client asks the
        // server by RPC and passes its own NetworkPlayer.
        if(!Network.isClient)
        {
            SpawnPlayer();
        }
        else
        {
            NetworkGameController.networkView.RPC("SpawnPlayerFromClient", RPCMode.Server, Network.player);
        }
    }

    public void SpawnPlayer()
    {
        int index = Random.Range(0, transform.childCount);
        Transform spawnPoint = transform.GetChild(index);
        Player playerInstance = null;

        if(Network.isClient || Network.isServer)
        {
            playerInstance = Network.Instantiate(PlayerPrefab, spawnPoint.position, spawnPoint.rotation, 0) as Player;
        }
        else
        {
            playerInstance = Instantiate(PlayerPrefab, spawnPoint.position, spawnPoint.rotation) as Player;
        }

        Players.Add(playerInstance);

        //Destroy Old Spawn Point
        spawnPoint.parent = null;
        // The unparenting above is needed because Destroy takes effect only at the end of the
        // frame, so without it childCount would still include this point and a spawn in the same
        // frame could pick it again.
        Destroy(spawnPoint.gameObject);

		playerInstance.Owner = Network.player;
        playerInstance.AssignEquipment();
		
		// The server sends its own equipment and skill values to every other peer so they match
		// the host's player.
		if(Network.isServer)
		{
			Equipment equipment = Singleton<GlobalData>.Instance.PlayerEquipment;
			playerInstance.networkView.RPC("FixWeapons", RPCMode.Others, equipment.PrimaryWeapon, equipment.Weapon1, equipment.Weapon2, equipment.SpecialItem, equipment.Hat, playerInstance.SmartsSkills,playerInstance.StrengthSkills, playerInstance.QuicknessSkills);
		}

        MonoSingleton<Hud>.instance.RegisterCharacter(playerInstance);
    }
	
	public void SpawnNetworkPlayer(NetworkPlayer player)
	{
		int index = Random.Range(0, transform.childCount);
        Transform spawnPoint = transform.GetChild(index);
        Player playerInstance = Network.Instantiate(PlayerPrefab, spawnPoint.position, spawnPoint.rotation, 0) as Player;
		
		// Only the requesting client is told which network view is its player.
		NetworkGameController.networkView.RPC("RegisterPlayer", player, playerInstance.networkView.viewID);
		
		playerInstance.Owner = player;

        Players.Add(playerInstance);

        //Destroy Old Spawn Point
        spawnPoint.parent = null;
        Destroy(spawnPoint.gameObject);
	}

    public Player GetRandomPlayer()
    {
        // Needs at least one player, because with an empty list index 0 is out of range.
        return Players[Random.Range(0, Players.Count)];
    }

    public bool PlayersAlive()
    {
        return Players.Count > 0;
    }
    
    public bool HasPlayer(Player player)
    {
        return Players.Contains(player);
    }

    public void CompleteLevel()
    {
        List<NetworkPlayer> alive = new List<NetworkPlayer>();

        // Walks backward so RemoveAt does not shift entries not yet visited. The local player is
        // marked alive but stays in the list. Remote players whose connection is found are
        // completed and removed, and players with no matching connection are not counted as alive.
        for (int i = Players.Count - 1; i >= 0; --i )
        {
            if (Network.player == Players[i].Owner)
            {
                alive.Add(Network.player);
            }
            else
            {
                foreach (var connection in Network.connections)
                {
                    if(Players[i].Owner == connection)
                    {
                        alive.Add(connection);
                        Players[i].CompleteLevel();
                        Players.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        // Each peer learns whether its own player survived: the local result shows after 0.3 s and
        // each client's message goes after 1 s.
        StartCoroutine(WaitThenShowRetry(alive.Contains(Network.player)));

        foreach (var connection in Network.connections)
        {
            StartCoroutine(WaitThenSendRetryMessage(connection, alive.Contains(connection)));
        }

        StartCoroutine(WaitThenDisableNetworkReally()); 
    }

    public void RemovePlayer(Player deadPlayer)
    {
        Players.Remove(deadPlayer);

        // The retry screen appears, with alive set to false, only once the last player is gone.
        if (!MonoSingleton<PlayerManager>.instance.PlayersAlive())
        {
            StartCoroutine(WaitThenShowRetry(false));

            if (Network.isServer)
            {
                StartCoroutine(WaitThenDisableNetwork());
            }
        }
    }

    public System.Collections.IEnumerator WaitThenShowRetry(bool alive)
    {
        yield return new WaitForSeconds(0.3f);
        MonoSingleton<Hud>.instance.ShowRetry(alive);
    }

    public System.Collections.IEnumerator WaitThenDisableNetwork()
    {
        yield return new WaitForSeconds(1f);

        NetworkGameController.networkView.RPC("ShowRetry", RPCMode.Others, false);

        // Clears buffered group 0 RPCs and stops sending on that group, so nothing more goes out
        // on group 0 after the retry message.
        Network.RemoveRPCsInGroup(0);
        Network.SetSendingEnabled(0, false);
    }

    public System.Collections.IEnumerator WaitThenSendRetryMessage(NetworkPlayer player, bool alive)
    {
        yield return new WaitForSeconds(1f);
        NetworkGameController.networkView.RPC("ShowRetry", player, alive);
    }

    public System.Collections.IEnumerator WaitThenDisableNetworkReally()
    {
        yield return new WaitForSeconds(1f);

        Network.RemoveRPCsInGroup(0);
        Network.SetSendingEnabled(0, false);
    }

    public void UpdateObjectiveValue(string text)
    {
        NetworkGameController.networkView.RPC("UpdateObjectiveValue", RPCMode.Others, text);
    }

    public void ShowObjectiveText(string text)
    {
        NetworkGameController.networkView.RPC("ShowObjectiveText", RPCMode.Others, text);
    }

    public void UpdateObjectiveImage(int sprite)
    {
        NetworkGameController.networkView.RPC("SetObjectiveSprite", RPCMode.Others, sprite);
    }
	
	public void RemoveNetworkPlayer(NetworkPlayer player)
	{
		Player leavingPlayer = null;
		
		for(int i = 0; i < Players.Count; ++i)
		{
			if(Players[i].Owner == player)
			{
				leavingPlayer = Players[i];
				break;
			}
		}
		
		if(leavingPlayer != null)
		{
			// RemovePlayer runs first, updating the list and the retry check, and then the
			// player's network view is destroyed on all peers.
			RemovePlayer(leavingPlayer); Network.Destroy(leavingPlayer.networkView.viewID);
		}
	}
	
	public int PlayerAliveCount()
	{
		return Players.Count;
	}
}
