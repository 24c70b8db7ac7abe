// Stand-in for Unity's UnityEngine.NetworkMessageInfo: when an RPC was received (Network.time).
namespace UnityEngine
{
	public struct NetworkMessageInfo
	{
		double m_TimeStamp;

		internal NetworkMessageInfo(double timestamp)
		{
			m_TimeStamp = timestamp;
		}

		public double timestamp { get { return m_TimeStamp; } }
	}
}
