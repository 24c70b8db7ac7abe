// Stand-in for Unity's UnityEngine.NetworkView: names an object on the legacy network and sends its RPCs.
// An RPC whose receivers include this process runs the [RPC] method of that name and argument types on every
// MonoBehaviour of the view's GameObject (a trailing NetworkMessageInfo parameter is filled in); the part meant
// for other peers goes to Host.SentRpcs. With no network running nothing is sent, as in Unity.
using System;
using System.Reflection;

namespace UnityEngine
{
	public sealed class NetworkView : Behaviour
	{
		[SerializeField]
		NetworkStateSynchronization m_StateSynchronization = NetworkStateSynchronization.ReliableDeltaCompressed;
		NetworkViewID m_ViewID;
		internal int group;

		public NetworkStateSynchronization stateSynchronization
		{
			get { return m_StateSynchronization; }
			set { m_StateSynchronization = value; }
		}

		public NetworkViewID viewID
		{
			get
			{
				if (m_ViewID.id == 0)
				{
					viewID = Network.AllocateViewID();
				}
				return m_ViewID;
			}
			internal set
			{
				Network.views.Remove(m_ViewID.id);
				m_ViewID = value;
				Network.views[value.id] = this;
			}
		}

		public static NetworkView Find(NetworkViewID viewID)
		{
			NetworkView view;
			if (Network.views.TryGetValue(viewID.id, out view) && view != null)
			{
				return view;
			}
			return null;
		}

		/// <summary>
		/// With any mode but Server, nothing runs on this process, while Unity's RPCMode.All and
		/// AllBuffered also run the method locally. On a server, mode Server runs the method here
		/// and sends nothing.
		/// </summary>
		public void RPC(string name, RPCMode mode, params object[] args)
		{
			if (!Network.isServer && !Network.isClient)
			{
				Debug.LogError("Can't send RPC function since no connection was started");
				return;
			}
			if (mode != RPCMode.Server || Network.isClient)
			{
				Network.Send(this, name, mode, new NetworkPlayer(), false, args);
			}
			if (mode == RPCMode.Server && Network.isServer)
			{
				Receive(name, Network.player, args);
			}
		}

		public void RPC(string name, NetworkPlayer target, params object[] args)
		{
			if (!Network.isServer && !Network.isClient)
			{
				Debug.LogError("Can't send RPC function since no connection was started");
				return;
			}
			if (target == Network.player)
			{
				Receive(name, target, args);
			}
			else
			{
				Network.Send(this, name, RPCMode.Server, target, true, args);
			}
		}

		internal void Receive(string name, NetworkPlayer sender, object[] args)
		{
			NetworkMessageInfo info = new NetworkMessageInfo(Network.time);
			bool found = false;
			foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
			{
				MethodInfo method = FindRpc(behaviour.GetType(), name, args);
				if (method == null)
				{
					continue;
				}
				object[] call = args;
				if (method.GetParameters().Length > args.Length)
				{
					call = new object[args.Length + 1];
					args.CopyTo(call, 0);
					call[args.Length] = info;
				}
				method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, call, null);
				found = true;
			}
			if (!found)
			{
				Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to'" + gameObject.name + "'");
			}
		}

		static MethodInfo FindRpc(Type type, string name, object[] args)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name == name && Attribute.IsDefined(method, typeof(RPCAttribute), true) && Matches(method.GetParameters(), args))
					{
						return method;
					}
				}
			}
			return null;
		}

		static bool Matches(ParameterInfo[] parameters, object[] args)
		{
			int count = parameters.Length;
			if (count == args.Length + 1 && parameters[count - 1].ParameterType == typeof(NetworkMessageInfo))
			{
				count--;
			}
			if (count != args.Length)
			{
				return false;
			}
			for (int i = 0; i < count; i++)
			{
				Type type = parameters[i].ParameterType;
				if (args[i] == null ? type.IsValueType : !type.IsInstanceOfType(args[i]))
				{
					return false;
				}
			}
			return true;
		}
	}
}
