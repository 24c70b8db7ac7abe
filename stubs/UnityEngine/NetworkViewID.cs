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
	}
}
