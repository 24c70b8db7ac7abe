// Stand-in for Unity's UnityEngine.BitStream: the stream OnSerializeNetworkView writes to or reads from.
// Nothing here syncs state, so no stream is ever made; the game's serialize code only compiles against it.
namespace UnityEngine
{
	public sealed class BitStream
	{
		BitStream()
		{
		}

		public bool isWriting { get { return false; } }

		public void Serialize(ref float value) { }
		public void Serialize(ref Vector3 value) { }
		public void Serialize(ref Quaternion value) { }
	}
}
