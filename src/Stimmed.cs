/*
 * Applies a five-second stim that sets move and attack multipliers to 1.3 and pulses the sprite
 * red, then disables itself and restores the player.
 */
using UnityEngine;

public class Stimmed : MonoBehaviour
{
    private float ElapsedTime = 0;
    private Player CachedPlayer;
    public float Timer;

    public void OnEnable()
    {
        CachedPlayer = GetComponent<Player>();
        CachedPlayer.MoveSpeedMultiplier = 1.3f;
        CachedPlayer.AttackSpeedMultiplier = 1.3f;
        ResetTimer();
    }

    public void ResetTimer()
    {
        Timer = 5f;
    }

    public void OnDisable()
    {
        CachedPlayer.CachedSpriteRenderer.color = Color.white;

        SpeedBoost SpeedDude = CachedPlayer.GetComponent<SpeedBoost>();

        // Each multiplier is reset only if the other boost that also sets it, SpeedBoost or
        // AttackBoost, is not still enabled.
        if (SpeedDude == null || !SpeedDude.enabled)
        {
            CachedPlayer.MoveSpeedMultiplier = 1f;
        }

        AttackBoost BoostingDude = CachedPlayer.GetComponent<AttackBoost>();

        if (BoostingDude == null || !BoostingDude.enabled)
        {
            CachedPlayer.AttackSpeedMultiplier = 1f;
        }
    }

    public void Update()
    {
        ElapsedTime += Time.deltaTime;
        Timer -= Time.deltaTime;

        if (ElapsedTime >= 0.5f)
        {
            ElapsedTime = 0;
        }

        // ElapsedTime wraps at 0.5 s and is divided by 1, so the tint goes from white to halfway
        // toward red and then snaps back, about twice a second.
        CachedPlayer.CachedSpriteRenderer.color = Color.Lerp(Color.white, Color.red, ElapsedTime / 1f);

        if (Timer <= 0)
        {
            enabled = false;
        }
    }
}
