// Job 30, networked play on the server: PlayerManager spawns the host's and a client's player, RPCs for this
// process run their [RPC] methods and the rest is kept in SentRpcs, a dead player turns into a PlayerZombie while
// others live, and the level's end and a disconnect show the retry screen.
using UnityEngine;
using Xunit;

public class NetworkPlayTests : GameTest
{
	LevelScene.Level level;
	NetworkPlayer client;

	NetworkView Controller
	{
		get { return level.Players.NetworkGameController.networkView; }
	}

	// This process hosts, one client has joined, the level is loaded and the client asked for its player.
	Player HostWithClient()
	{
		level = LevelScene.LoadNetworked(true);
		client = Host.ConnectPlayer();
		Host.Step(1);
		Host.DeliverRpc(Controller, "SpawnPlayerFromClient", client, client);
		return NetworkView.Find((NetworkViewID)LanScene.Sent("RegisterPlayer").Args[0]).GetComponent<Player>();
	}

	[Fact]
	public void NetworkedPlay_BothPlayersSpawnTheDeadHostTurnsZombieTheLastDeathEndsTheRun()
	{
		Player remote = HostWithClient();
		Player host = level.Player;
		Assert.Equal(Network.player, host.Owner);
		Assert.Equal("Softball Bat", LanScene.Sent("FixWeapons").Args[0]);
		Assert.Equal(client, LanScene.Sent("RegisterPlayer").Target);
		Assert.Equal(client, remote.Owner);
		Assert.Equal(2, level.Players.PlayerAliveCount());

		host.KillPlayer();
		Host.Step(1);
		PlayerZombie zombie = NetworkView.Find((NetworkViewID)LanScene.Sent("TurnToZombie").Args[0]).GetComponent<PlayerZombie>();
		Assert.Same(host, zombie.OldPlayer);
		Assert.Same(zombie.gameObject, level.CameraController.Target);

		remote.KillPlayer();
		Host.Step(70);
		Assert.Equal(new object[] { false }, LanScene.Sent("ShowRetry").Args);
	}
}
