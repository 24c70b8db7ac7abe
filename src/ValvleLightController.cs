/*
 * Recolours every light to FinalColor on each call, but Switched lets the completion sound play
 * only the first time.
 */
using UnityEngine;

public class ValvleLightController : MonoBehaviour {

    public SpriteRenderer[] Lights;
    public Color FinalColor = Color.red;
    public AudioClip CompleteSFX;
    private bool Switched;

    public void SwitchValveLights() {
        foreach (SpriteRenderer spriteRnederer in Lights) {
            spriteRnederer.color = FinalColor;
        }

        if (!Switched) {
            Switched = true;
            AudioManager.instance.PlayClip(CompleteSFX, 0.09f);
        }
    }

}
