/*
 * Plays the SFX clip once through the audio manager when the component starts.
 */
using UnityEngine;

public class PlayOneShot : MonoBehaviour
{
    public AudioClip SFX;

    private void Start()
    {
        MonoSingleton<AudioManager>.instance.PlayClip(SFX, 0.15f);
    }
}
