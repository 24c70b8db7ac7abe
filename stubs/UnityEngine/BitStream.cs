// Stand-in for Unity's UnityEngine.BitStream: the stream OnSerializeNetworkView writes to or reads from.
// Nothing here syncs state; the host may build one: a writing stream appends to values, a reading one reads them in order.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class BitStream
	{
		bool m_Writing;
		List<object> m_Values;
		int m_Next;

		public BitStream(bool isWriting, List<object> values)
		{
			m_Writing = isWriting;
			m_Values = values;
		}

		public bool isWriting { get { return m_Writing; } }

		public void Serialize(ref float value) { value = (float)Next(value); }
		public void Serialize(ref Vector3 value) { value = (Vector3)Next(value); }
		public void Serialize(ref Quaternion value) { value = (Quaternion)Next(value); }

		object Next(object value)
		{
			if (m_Writing)
			{
				m_Values.Add(value);
				return value;
			}
			return m_Values[m_Next++];
		}
	}
}
