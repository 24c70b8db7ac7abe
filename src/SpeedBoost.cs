/*
 * Raises the player's move speed multiplier to 1.3 for one second after being enabled, then
 * disables itself.
 */
using UnityEngine;

public class SpeedBoost : MonoBehaviour
{
    public float Timer;

    public void OnEnable()
    {
        Player CachedPlayer = GetComponent<Player>();
        CachedPlayer.MoveSpeedMultiplier = 1.3f;
        ResetTimer();
    }

    public void Update()
    {
        Timer -= Time.deltaTime;

        if (Timer <= 0)
        {
            enabled = false;
        }
    }

    public void ResetTimer()
    {
        Timer = 1f;
    }

    public void OnDisable()
    {
        Player CachedPlayer = GetComponent<Player>();
        Stimmed StimsDude = CachedPlayer.GetComponent<Stimmed>();

        // Stimmed sets the same multiplier, so speed goes back to 1 only when no Stimmed component
        // is still enabled.
        if (StimsDude == null || !StimsDude.enabled)
        {
            CachedPlayer.MoveSpeedMultiplier = 1f;
        }
    }
}
