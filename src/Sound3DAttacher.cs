/*
 * Adds a looping audio source for the assigned clip and, every frame, keeps its volume at 4% of
 * the global sound volume.
 */
using UnityEngine;

public class Sound3DAttacher : MonoBehaviour 
{
	public AudioClip ChooChooSound;
	
	void Start ()
	{
		if(ChooChooSound != null)
		{
			this.gameObject.AddComponent<AudioSource>();
			this.audio.volume = 0.04f * Singleton<GlobalData>.Instance.SoundVolume;
			this.audio.loop = true;
			this.audio.clip = ChooChooSound;
			this.audio.minDistance = 3.0f;
			this.audio.Play();
		}
	}

	void Update()
	{
		if (ChooChooSound != null)
		{
			this.audio.volume = 0.04f * Singleton<GlobalData>.Instance.SoundVolume;
		}
	}
}
