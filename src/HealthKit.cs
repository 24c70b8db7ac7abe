/*
 * Each use takes one item from Ammo and heals Attacker by 2, showing floating text, logging a
 * metric and playing a sound.
 */
using UnityEngine;

public class HealthKit : Weapon {
	
	public AudioClip UseClip;
	
	public override void StartAttack () {
		
		// Decrement ammo
		Ammo.Subtract(1);
		
		// Add health
		MonoSingleton<FloatingGUIFactory>.instance.CreateFloatingText("+2 Health", Attacker.gameObject);
		Attacker.Health.Add(2);
		
		// Log
		Attacker.IncrementMetric("health_kits_used");
		
		// Play SFX
		MonoSingleton<AudioManager>.instance.PlayClip(UseClip, 0.1f);
	}
}
