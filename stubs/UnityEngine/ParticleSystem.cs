// Stand-in for Unity's UnityEngine.ParticleSystem: nothing is emitted; it plays (isPlaying) from Play until Stop,
// or for `duration` seconds of scaled time when not looping. As in Unity it brings a Renderer, plays on awake by
// default when its object becomes active, and stops when the object is deactivated.
namespace UnityEngine
{
	[RequireComponent(typeof(Renderer))]
	public sealed class ParticleSystem : Component
	{
		[SerializeField]
		bool m_Loop = true;
		[SerializeField]
		bool m_PlayOnAwake = true;
		[SerializeField]
		float m_Duration = 5f;
		bool m_Playing;
		double m_StartTime;

		public bool loop
		{
			get { return m_Loop; }
			set { m_Loop = value; }
		}

		internal bool playOnAwake { get { return m_PlayOnAwake; } }

		// Settable here so the host can shape one-shot effects.
		public float duration
		{
			get { return m_Duration; }
			set { m_Duration = value; }
		}

		public bool isPlaying
		{
			get { return m_Playing && (m_Loop || Time.s_Time - m_StartTime < m_Duration); }
		}

		public void Play()
		{
			m_Playing = true;
			m_StartTime = Time.s_Time;
		}

		public void Stop()
		{
			m_Playing = false;
		}
	}
}
