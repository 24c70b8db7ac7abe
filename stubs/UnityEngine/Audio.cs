// Stand-in for Unity's UnityEngine.AudioSource and AudioClip: nothing is heard; a source keeps its settings and
// plays (isPlaying) from Play until Stop, or for the clip's length in real time when not looping. Like Unity, a
// source with a clip and playOnAwake starts playing when its object becomes active.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		[SerializeField]
		AudioClip m_Clip;
		[SerializeField]
		bool m_Loop;
		[SerializeField]
		bool m_PlayOnAwake = true;
		[SerializeField]
		float m_Volume = 1f;
		[SerializeField]
		float m_MinDistance = 1f;
		bool m_Playing;
		float m_StartTime;

		public AudioClip clip
		{
			get { return m_Clip; }
			set { m_Clip = value; }
		}

		public bool loop
		{
			get { return m_Loop; }
			set { m_Loop = value; }
		}

		internal bool playOnAwake { get { return m_PlayOnAwake; } }

		public float volume
		{
			get { return m_Volume; }
			set { m_Volume = value < 0f ? 0f : value > 1f ? 1f : value; }
		}

		public float minDistance
		{
			get { return m_MinDistance; }
			set { m_MinDistance = value; }
		}

		public bool isPlaying
		{
			get { return m_Playing && m_Clip != null && (m_Loop || Time.realtimeSinceStartup - m_StartTime < m_Clip.length); }
		}

		public void Play()
		{
			m_Playing = true;
			m_StartTime = Time.realtimeSinceStartup;
		}

		public void Stop()
		{
			m_Playing = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}
	}

	public sealed class AudioClip : Object
	{
		float m_Length;

		// Seconds; 0 here: a clip has no samples.
		public float length { get { return m_Length; } }
	}
}
