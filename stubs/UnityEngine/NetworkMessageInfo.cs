// Stand-in for Unity's UnityEngine.NetworkMessageInfo: who sent an RPC or state update, and when (Network.time).
namespace UnityEngine
{
	public struct NetworkMessageInfo
	{
		NetworkPlayer m_Sender;
		double m_TimeStamp;
		NetworkView m_View;

		internal NetworkMessageInfo(NetworkPlayer sender, double timestamp, NetworkView view)
		{
			m_Sender = sender;
			m_TimeStamp = timestamp;
			m_View = view;
		}

		public double timestamp { get { return m_TimeStamp; } }
		public NetworkView networkView { get { return m_View; } }
	}
}
