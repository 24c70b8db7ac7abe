// Stand-in for Unity's UnityEngine.Animator: no animation runs; it keeps the parameters, triggers and the state
// the game set, readable through GetBool and GetCurrentAnimatorStateInfo as in Unity.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		[SerializeField]
		float m_Speed = 1f;
		Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
		int m_State;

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

		public bool GetBool(int id)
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
			m_State = StringToHash(stateName);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(m_State);
		}
	}

	public struct AnimatorStateInfo
	{
		int m_Name;

		internal AnimatorStateInfo(int name)
		{
			m_Name = name;
		}

		public int nameHash { get { return m_Name; } }

		public bool IsName(string name)
		{
			return Animator.StringToHash(name) == m_Name;
		}
	}
}
