// Stand-in for Unity's UnityEngine.NetworkPlayer: one peer of the legacy network (server is 0, clients 1.., offline -1).
namespace UnityEngine
{
	/// <summary>
	/// ToString is not overridden here, while Unity's gives the player index.
	/// </summary>
	public struct NetworkPlayer
	{
		int m_Index;
		string m_IpAddress;

		internal NetworkPlayer(int index, string ipAddress)
		{
			m_Index = index;
			m_IpAddress = ipAddress;
		}

		public string ipAddress { get { return m_IpAddress; } }

		public static bool operator ==(NetworkPlayer lhs, NetworkPlayer rhs) { return lhs.m_Index == rhs.m_Index; }
		public static bool operator !=(NetworkPlayer lhs, NetworkPlayer rhs) { return lhs.m_Index != rhs.m_Index; }

		public override bool Equals(object other)
		{
			return other is NetworkPlayer && ((NetworkPlayer)other).m_Index == m_Index;
		}

		public override int GetHashCode()
		{
			return m_Index;
		}
	}
}
