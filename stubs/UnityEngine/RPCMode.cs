// Stand-in for Unity's UnityEngine.RPCMode: who receives an RPC.
namespace UnityEngine
{
	public enum RPCMode
	{
		Server = 0,
		Others = 1,
		OthersBuffered = 5
	}
}
