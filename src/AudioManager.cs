/*
 * Plays one-shot sound effects through the AudioSource that the RequireComponent attribute
 * guarantees, and scales each clip's volume by the global SoundVolume setting.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoSingleton<AudioManager>
{
	public AudioClip BulletHit;
	public AudioClip GlassBreak;
	public AudioClip BigExplosion;
	public AudioClip BarricadeDestroyed;

	/// <summary>
	/// PlayOneShot lets clips overlap on a single source. The final volume is volumeScale times
	/// SoundVolume, so 0.5 with a setting of 0.8 gives 0.4.
	/// </summary>
	public void PlayClip(AudioClip soundEffect, float volumeScale = 1)
	{
		audio.PlayOneShot(soundEffect, volumeScale * Singleton<GlobalData>.Instance.SoundVolume);
	}

	/// <summary>
	/// Each named helper below does the same for one fixed clip.
	/// </summary>
	public void PlayBulletHitClip(float volumeScale)
	{
		audio.PlayOneShot(BulletHit, volumeScale * Singleton<GlobalData>.Instance.SoundVolume);
	}

	public void PlayGlassBreak(float volumeScale)
	{
		audio.PlayOneShot(GlassBreak, volumeScale * Singleton<GlobalData>.Instance.SoundVolume);
	}

	public void PlayBigExplosion(float volumeScale)
	{
		audio.PlayOneShot(BigExplosion, volumeScale * Singleton<GlobalData>.Instance.SoundVolume);
	}

	public void PlayBarricadeDestroyed(float volumeScale)
	{
		audio.PlayOneShot(BarricadeDestroyed, volumeScale * Singleton<GlobalData>.Instance.SoundVolume);
	}
}
