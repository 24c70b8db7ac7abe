// Stand-in for Unity's UnityEngine.NetworkStateSynchronization.
namespace UnityEngine
{
	public enum NetworkStateSynchronization
	{
		Off = 0,
		ReliableDeltaCompressed = 1
	}
}
