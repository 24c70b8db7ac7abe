// Stand-in for Unity's UnityEngine.NetworkDisconnection: why OnDisconnectedFromServer was sent.
namespace UnityEngine
{
	public enum NetworkDisconnection
	{
		Disconnected = 19
	}
}
