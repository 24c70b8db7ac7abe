/*
 * Using the item spends one charge, stims the attacker and records a metric, and with no charges
 * left it does nothing.
 */
using UnityEngine;

public class Stimulants : SpecialItem
{
    public override void StartAttack()
    {
        if(Ammo.CurrentQuanity > 0)
        {
            Ammo.CurrentQuanity--;
            Attacker.AddStimmed();
            Attacker.IncrementMetric("energy_drinks_used");
            MonoSingleton<AudioManager>.instance.PlayClip(UseClip, 0.1f);
        }
    }
}
