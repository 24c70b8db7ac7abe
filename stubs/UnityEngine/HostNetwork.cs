// Stand-in host, network part: what the start example and tests use to play the other peers of the legacy network.
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class Host
	{
		public class SentRpc
		{
			public string Name;
			public RPCMode Mode;
			public NetworkPlayer Target;
			public object[] Args;
			public bool ToPlayer;
		}

		static List<SentRpc> s_SentRpcs = new List<SentRpc>();

		// RPCs this process sent to other peers, oldest first (Mode is meaningless when ToPlayer).
		public static List<SentRpc> SentRpcs { get { return s_SentRpcs; } }

		static partial void ResetNetwork()
		{
			Network.Reset();
			s_SentRpcs.Clear();
		}

		// A remote player joins this server: it is added to Network.connections and OnPlayerConnected is sent.
		public static NetworkPlayer ConnectPlayer()
		{
			NetworkPlayer player = Network.AddPlayer();
			Broadcast("OnPlayerConnected", player);
			return player;
		}

		public static void DisconnectPlayer(NetworkPlayer player)
		{
			Network.RemovePlayer(player);
			Broadcast("OnPlayerDisconnected", player);
		}

		// Runs the [RPC] method `name` on the view's object as if `sender` had sent it.
		public static void DeliverRpc(NetworkView view, string name, NetworkPlayer sender, params object[] args)
		{
			view.Receive(name, sender, args);
		}
	}
}
