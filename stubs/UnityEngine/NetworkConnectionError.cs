// Stand-in for Unity's UnityEngine.NetworkConnectionError (Connect and InitializeServer always succeed here).
namespace UnityEngine
{
	public enum NetworkConnectionError
	{
		NoError = 0
	}
}
