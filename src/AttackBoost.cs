/*
 * Speeds up the player's attacks for a second; taking another hit restarts the timer. The speed
 * goes back to normal when it runs out unless Stimmed is still running.
 */
using UnityEngine;

public class AttackBoost : MonoBehaviour
{
    public float Timer;

    public void OnEnable()
    {
        Player CachedPlayer = GetComponent<Player>();
        CachedPlayer.AttackSpeedMultiplier = 1.3f;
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

        if (StimsDude == null || !StimsDude.enabled)
        {
            CachedPlayer.AttackSpeedMultiplier = 1f;
        }
    }
}
