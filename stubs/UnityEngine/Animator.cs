// Stand-in for Unity's UnityEngine.Animator: no animation runs; it keeps the parameters and triggers the game
// set, readable through GetBool as in Unity.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		[SerializeField]
		float m_Speed = 1f;
		Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();

		public float speed
		{
			get { return m_Speed; }
			set { m_Speed = value; }
		}

		public static int StringToHash(string name)
		{
			int hash = 17;
			foreach (char c in name)
			{
				hash = hash * 31 + c;
			}
			return hash;
		}

		public void SetBool(int id, bool value)
		{
			m_Bools[id] = value;
		}

		bool GetBool(int id)
		{
			bool value;
			return m_Bools.TryGetValue(id, out value) && value;
		}

		public bool GetBool(string name)
		{
			return GetBool(StringToHash(name));
		}

		public void SetTrigger(string name)
		{
			m_Bools[StringToHash(name)] = true;
		}

		public void Play(string stateName)
		{
		}
	}
}
