// Stand-in for Unity's UnityEngine.TextAnchor.
namespace UnityEngine
{
	public enum TextAnchor
	{
		LowerCenter
	}
}
