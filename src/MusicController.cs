/*
 * Plays an opening clip, then switches to MainClip on loop once that clip ends, scaling the volume
 * by the global music setting.
 */
using UnityEngine;

public class MusicController : MonoBehaviour 
{
	public AudioClip MainClip;

	private float SavedVolume = 1.0f;

	public void Awake()
	{
		// The inspector volume is the base; with 0.8 and a MusicVolume of 0.5, the result is 0.4.
		SavedVolume = audio.volume;
		UpdateVolume();
		audio.enabled = true;
	}
	
	public void LateUpdate()
	{
		// Once loop is set, this branch never runs again.
		if(!audio.isPlaying && !audio.loop)
		{
			audio.clip = MainClip;
			audio.loop = true;
			audio.Play();
			audio.volume = SavedVolume * Singleton<GlobalData>.Instance.MusicVolume;
		}
	}
	
	public void UpdateVolume()
	{
		audio.volume = SavedVolume * Singleton<GlobalData>.Instance.MusicVolume;
	}
}
