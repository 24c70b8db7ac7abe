// Stand-in for Unity's legacy UnityEngine.Network, one process: this process is the server, a client, or offline.
// No other process is spoken to: RPCs for other peers go to Host.SentRpcs, remote players join through the Host.
// Buffered RPCs are not replayed to later players, so RemoveRPCs / RemoveRPCsInGroup have nothing to remove.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Network
	{
		static bool s_IsServer;
		static bool s_IsClient;
		static NetworkPlayer s_Player = new NetworkPlayer(-1, "127.0.0.1");
		static List<NetworkPlayer> s_Connections = new List<NetworkPlayer>();
		static int s_NextPlayer = 1;
		static int s_NextViewID = 1;
		static List<int> s_DisabledGroups = new List<int>();
		static List<KeyValuePair<NetworkPlayer, int>> s_DisabledPlayerGroups = new List<KeyValuePair<NetworkPlayer, int>>();
		internal static Dictionary<int, NetworkView> views = new Dictionary<int, NetworkView>();

		public static bool isServer { get { return s_IsServer; } }
		public static bool isClient { get { return s_IsClient; } }
		public static NetworkPlayer player { get { return s_Player; } }
		public static NetworkPlayer[] connections { get { return s_Connections.ToArray(); } }
		public static double time { get { return Time.realtimeSinceStartup; } }

		/// <summary>
		/// All three arguments are ignored here: no port is opened and no limit on connections is
		/// kept, unlike Unity's server.
		/// </summary>
		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			s_IsServer = true;
			s_IsClient = false;
			s_Player = new NetworkPlayer(0, "127.0.0.1");
			s_Connections.Clear();
			Host.Broadcast("OnServerInitialized");
			return NetworkConnectionError.NoError;
		}

		/// <summary>
		/// No connection is attempted. IP is only recorded as player 0, and OnConnectedToServer is
		/// broadcast before returning, whereas Unity connects asynchronously and can report a
		/// failure later.
		/// </summary>
		public static NetworkConnectionError Connect(string IP, int remotePort)
		{
			s_IsClient = true;
			s_IsServer = false;
			s_Player = new NetworkPlayer(s_NextPlayer++, "127.0.0.1");
			s_Connections.Clear();
			s_Connections.Add(new NetworkPlayer(0, IP));
			Host.Broadcast("OnConnectedToServer");
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect(int timeout)
		{
			if (!s_IsServer && !s_IsClient)
			{
				return;
			}
			Stop();
			Host.Broadcast("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
		}

		/// <summary>
		/// Only the local clone is made and its views get new ids, while Unity also sends the
		/// instantiation to the other peers.
		/// </summary>
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			if (!s_IsServer && !s_IsClient)
			{
				Debug.LogError("Failed Network.Instantiate because we are not connected.");
				return null;
			}
			Object clone = Object.Instantiate(prefab, position, rotation);
			GameObject gameObject = clone as GameObject;
			if (gameObject == null)
			{
				gameObject = ((Component)clone).gameObject;
			}
			foreach (NetworkView view in gameObject.GetComponentsInChildren<NetworkView>(true))
			{
				view.viewID = AllocateViewID();
				view.group = group;
			}
			return clone;
		}

		public static void Destroy(GameObject gameObject)
		{
			Object.Destroy(gameObject);
		}

		public static void Destroy(NetworkViewID viewID)
		{
			NetworkView view = NetworkView.Find(viewID);
			if (view != null)
			{
				Object.Destroy(view.gameObject);
			}
		}

		public static void RemoveRPCs(NetworkPlayer playerToRemove)
		{
		}

		public static void RemoveRPCsInGroup(int group)
		{
		}

		public static void SetSendingEnabled(int group, bool enabled)
		{
			s_DisabledGroups.Remove(group);
			if (!enabled)
			{
				s_DisabledGroups.Add(group);
			}
		}

		public static void SetSendingEnabled(NetworkPlayer player, int group, bool enabled)
		{
			KeyValuePair<NetworkPlayer, int> pair = new KeyValuePair<NetworkPlayer, int>(player, group);
			s_DisabledPlayerGroups.Remove(pair);
			if (!enabled)
			{
				s_DisabledPlayerGroups.Add(pair);
			}
		}

		internal static NetworkViewID AllocateViewID()
		{
			return new NetworkViewID(s_NextViewID++);
		}

		internal static void Send(NetworkView view, string name, RPCMode mode, NetworkPlayer target, bool toPlayer, object[] args)
		{
			if (s_DisabledGroups.Contains(view.group) || (toPlayer && s_DisabledPlayerGroups.Contains(new KeyValuePair<NetworkPlayer, int>(target, view.group))))
			{
				return;
			}
			Host.SentRpc rpc = new Host.SentRpc();
			rpc.Name = name;
			rpc.Mode = mode;
			rpc.Target = target;
			rpc.Args = args;
			rpc.ToPlayer = toPlayer;
			Host.SentRpcs.Add(rpc);
		}

		internal static NetworkPlayer AddPlayer()
		{
			NetworkPlayer joined = new NetworkPlayer(s_NextPlayer, "127.0.0." + (s_NextPlayer + 1));
			s_NextPlayer++;
			s_Connections.Add(joined);
			return joined;
		}

		internal static void RemovePlayer(NetworkPlayer left)
		{
			s_Connections.Remove(left);
		}

		static void Stop()
		{
			s_IsServer = false;
			s_IsClient = false;
			s_Player = new NetworkPlayer(-1, "127.0.0.1");
			s_Connections.Clear();
		}

		internal static void Reset()
		{
			Stop();
			s_NextPlayer = 1;
			s_NextViewID = 1;
			s_DisabledGroups.Clear();
			s_DisabledPlayerGroups.Clear();
			views.Clear();
		}
	}
}
