// Stand-in for Unity's UnityEngine.NetworkViewID: the id that names a NetworkView on every peer.
namespace UnityEngine
{
	public struct NetworkViewID
	{
		internal int id;

		internal NetworkViewID(int id)
		{
			this.id = id;
		}

		public static bool operator ==(NetworkViewID lhs, NetworkViewID rhs) { return lhs.id == rhs.id; }
		public static bool operator !=(NetworkViewID lhs, NetworkViewID rhs) { return lhs.id != rhs.id; }

		public override bool Equals(object other)
		{
			return other is NetworkViewID && ((NetworkViewID)other).id == id;
		}

		public override int GetHashCode()
		{
			return id;
		}

		public override string ToString()
		{
			return "AllocatedID: " + id;
		}
	}
}
