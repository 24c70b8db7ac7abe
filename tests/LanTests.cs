// Finding or hosting a LAN game from the menus, on real UDP sockets of this machine. LanScene joins the
// menu scene's network objects (lobby, LAN search, connector, disconnect handling) as the scene does; every search
// is sent to 127.0.0.1 only, waits are bounded and LanTest closes the sockets after each test.
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public static class LanScene
{
	static List<LANBroadcast> s_Lans = new List<LANBroadcast>();

	// The main menu scene with its lobby and LAN objects.
	public static MainMenu LoadMainMenu()
	{
		MainMenu menu = null;
		Host.RegisterScene(MainMenuScene.Name, delegate
		{
			menu = MainMenuScene.Build().GetComponent<MainMenu>();
			s_Lans.Add(menu.LANController.LANController);
		});
		Program.Register();
		Application.LoadLevel(MainMenuScene.Name);
		return menu;
	}

	// Another machine's search (or host).
	public static LANNetworkController Lan(string name, float timeout)
	{
		LANNetworkController controller = MainMenuScene.Lan(name);
		controller.TimeoutLength = timeout;
		controller.gameObject.SetActive(true);
		s_Lans.Add(controller.LANController);
		return controller;
	}

	// The scene's players screen, shown while offline (its OnEnable disconnects).
	public static PlayersMenu PlayersMenu()
	{
		MainMenuScene.Players.gameObject.SetActive(true);
		return MainMenuScene.Players;
	}

	public static Host.SentRpc Sent(string name)
	{
		return Host.SentRpcs.FindLast(delegate(Host.SentRpc rpc) { return rpc.Name == name; });
	}

	// Steps frames while the sockets answer, at most `frames` of them.
	public static void WaitFor(System.Func<bool> done, int frames)
	{
		for (int i = 0; i < frames && !done(); i++)
		{
			Thread.Sleep(5);
			Host.Step(1);
		}
	}

	public static bool PortFree(int port)
	{
		try
		{
			new UdpClient(port).Close();
			return true;
		}
		catch (SocketException)
		{
			return false;
		}
	}

	public static void CloseSockets()
	{
		foreach (LANBroadcast lan in s_Lans)
		{
			lan.StopClientListening();
			if (lan.myPort != 0)
			{
				lan.StopBroadcastListener();
			}
		}
		s_Lans.Clear();
		LANBroadcast.foundServer = false;
	}
}

public abstract class LanTest : GameTest
{
	public override void Dispose()
	{
		LanScene.CloseSockets();
		base.Dispose();
	}
}

public class LanTests : LanTest
{
	[Fact]
	public void FindOrHost_TheSearchFindsAListeningHostAndConnects()
	{
		MainMenu menu = LanScene.LoadMainMenu();
		LANNetworkController host = LanScene.Lan("OtherMachine", 5);
		Host.Step(1);
		host.LANController.ListenForClients();

		menu.MultiplayerClicked();
		LanScene.WaitFor(delegate { return Network.isClient; }, 200);

		Assert.True(Network.isClient);
		Assert.Equal("127.0.0.1", menu.LANController.NetConnector.connectToIP);
		Assert.Equal(menu.LANController.LANController.myPort, host.LANController.clientPort);
		Host.Step(40);
		Assert.True(menu.PlayMenu.gameObject.activeSelf);
		Assert.False(menu.ConnectingScreen.activeSelf);

		// Past the timeout an answered search never hosts; leaving closes the host's listener.
		Host.Step(300);
		Assert.False(Network.isServer);
		Network.Disconnect(200);
		Assert.True(LanScene.PortFree(15000));
	}

	[Fact]
	public void ALoneSearchHostsAfterTimeoutLengthAndAnswersTheNextSearch()
	{
		MainMenu menu = LanScene.LoadMainMenu();
		PlayersMenu players = LanScene.PlayersMenu();
		Host.Step(1);

		players.MultiplayerClicked();
		Host.Step(295);
		Assert.False(Network.isServer);
		Host.Step(10);
		Assert.True(Network.isServer);
		Assert.Equal(new NetworkPlayer[] { Network.player }, MultiplayerLobby.instance.PlayerList);
		Host.Step(40);
		Assert.True(menu.PlayMenu.gameObject.activeSelf);
		Assert.False(menu.ConnectingScreen.activeSelf);

		// It listens for clients: a search gets its address back.
		LANBroadcast probe = LanScene.Lan("Probe", 5).LANController;
		probe.ListenServer(15999);
		probe.FindServer();
		LanScene.WaitFor(delegate { return LANBroadcast.foundServer; }, 200);
		Assert.Equal("127.0.0.1", probe.receiveData);
		Assert.Equal(15999, players.LANController.LANController.clientPort);

		Network.Disconnect(200);
		Assert.True(LanScene.PortFree(15000));
	}
}
