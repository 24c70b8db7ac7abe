// Stand-in for Unity's UnityEditor namespace: one internal type so `using UnityEditor;` compiles.
namespace UnityEditor
{
	internal sealed class Marker
	{
	}
}
