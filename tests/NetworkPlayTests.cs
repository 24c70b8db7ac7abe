// Networked play on the server: PlayerManager spawns the host's and a client's player, RPCs for this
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
		level = TestLevel.PlayNetworked(true);
		client = Host.ConnectPlayer();
		return Join(client);
	}

	Player Join(NetworkPlayer player)
	{
		Host.DeliverRpc(Controller, "SpawnPlayerFromClient", player, player);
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
		Host.Step(190);
		Assert.True(zombie.IsActive);

		remote.KillPlayer();
		Host.Step(20);
		Assert.True(level.Hud.RetryScreen.gameObject.activeSelf);
		Assert.False(level.Hud.gameObject.activeSelf);
		Host.Step(45);
		Assert.Equal(RPCMode.Others, LanScene.Sent("ShowRetry").Mode);
		Assert.Equal(new object[] { false }, LanScene.Sent("ShowRetry").Args);
	}

	[Fact]
	public void OnTheServer_ALeavingClientsPlayerGoesAndTheLevelsEndShowsRetryToAllStillThere()
	{
		Player stays = HostWithClient();
		NetworkPlayer leaver = Host.ConnectPlayer();
		Player leaves = Join(leaver);
		Host.DisconnectPlayer(leaver);
		Host.Step(1);
		Assert.True(leaves == null);
		Assert.Equal(2, level.Players.PlayerAliveCount());
		Assert.False(level.Hud.RetryScreen.gameObject.activeSelf);

		level.Players.CompleteLevel();
		Assert.Equal(client, LanScene.Sent("CompleteLevel").Target);
		Assert.False(stays.collider2D.enabled);
		Host.Step(20);
		Assert.True(level.Hud.RetryScreen.gameObject.activeSelf);
		Assert.Equal("Mission Complete!!!", level.Hud.RetryScreen.SuccessStatusLabel.text);
		Host.Step(45);
		Host.SentRpc retry = LanScene.Sent("ShowRetry");
		Assert.Equal(client, retry.Target);
		Assert.Equal(new object[] { true }, retry.Args);
		Assert.Single(Host.SentRpcs.FindAll(delegate(Host.SentRpc rpc) { return rpc.Name == "ShowRetry"; }));
	}

	[Fact]
	public void ClientRpcs_RunTheirRpcMethodsOnTheServerAndWhatIsForOthersIsKept()
	{
		Player remote = HostWithClient();
		Host.DeliverRpc(remote.networkView, "FixWeapons", client, "Zomretta 9mm", "Zomretta 9mm", "Blunderbuss", "Grenade", "None", 0, 0, 0);
		Host.DeliverRpc(remote.networkView, "UpdatePlayerInput", client, new Vector3(1, 0, 0), new Vector3(0, 1, 0));
		Host.Step(1);
		Assert.Equal(new Vector2(remote.Speed, 0), remote.CachedRigidBody2D.velocity);

		int ammo = remote.CurrentWeapon.Ammo.CurrentQuanity;
		Host.DeliverRpc(remote.networkView, "Attack", client, Quaternion.AngleAxis(90, Vector3.forward));
		Assert.Equal(ammo - 1, remote.CurrentWeapon.Ammo.CurrentQuanity);
		Assert.Equal(RPCMode.Others, LanScene.Sent("FakeAttack").Mode);

		// Damage on the server goes on to the player's owner with the same argument.
		remote.DoDamage(2);
		Host.SentRpc damage = LanScene.Sent("DoDamage");
		Assert.Equal(client, damage.Target);
		Assert.Equal(new object[] { 2 }, damage.Args);
	}

	[Fact]
	public void ClientSide_RegisterPlayerMakesThePlayerItsOwnAndADisconnectEndsTheRun()
	{
		level = TestLevel.PlayNetworked(false);
		Assert.Equal(RPCMode.Server, LanScene.Sent("SpawnPlayerFromClient").Mode);

		// The server's player arrives and is registered to this client.
		NetworkPlayer server = Network.connections[0];
		Player mine = (Player)Object.Instantiate(level.Players.PlayerPrefab, Vector3.zero, Quaternion.identity);
		Host.DeliverRpc(Controller, "RegisterPlayer", server, mine.networkView.viewID);
		Assert.Same(mine, level.Hud.HUDPlayer);
		Assert.Equal(Network.player, mine.Owner);
		Assert.Equal("Softball Bat", LanScene.Sent("FixWeapons").Args[0]);

		Host.DeliverRpc(mine.networkView, "DoDamage", server, 2);
		Assert.Equal(3, mine.Health.CurrentValue);

		Network.Disconnect(200);
		Assert.True(mine.IsDestroyed());
		Assert.True(level.Hud.RetryScreen.gameObject.activeSelf);
		Assert.True(level.Hud.RetryScreen.BloodSprite.activeSelf);
	}
}
