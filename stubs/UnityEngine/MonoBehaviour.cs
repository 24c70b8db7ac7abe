// Stand-in for Unity's UnityEngine.MonoBehaviour, YieldInstruction, Coroutine and WaitForSeconds: a script whose
// messages (Awake, OnEnable, Start, Update...) the engine finds by reflection, and its coroutines. A coroutine runs
// at once up to its first yield, then after Update each frame: `yield return null` waits one frame,
// WaitForSeconds waits in scaled time. Deactivating or destroying the object stops its coroutines.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_Live;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(this, routine);
			Engine.coroutines.Add(coroutine);
			coroutine.Advance();
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal bool m_Done;
		IEnumerator m_Routine;
		int m_ResumeFrame;
		double m_ResumeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Routine = routine;
		}

		internal bool Due { get { return !m_Done && Time.frameCount >= m_ResumeFrame && Time.s_Time >= m_ResumeTime; } }

		internal void Advance()
		{
			if (!m_Routine.MoveNext())
			{
				m_Done = true;
				return;
			}
			WaitForSeconds wait = m_Routine.Current as WaitForSeconds;
			m_ResumeFrame = Time.frameCount + 1;
			m_ResumeTime = wait != null ? Time.s_Time + wait.m_Seconds : 0;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}
}
