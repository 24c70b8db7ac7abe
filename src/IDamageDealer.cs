/*
 * Anything that hurts a DestructibleObject: DoDamage reads how and from where it hits, and calls
 * RegisterKill when the hit destroys the object so the dealer can credit its player.
 */
using UnityEngine;

public interface IDamageDealer
{
	Transform Transform { get; }
	DamageType AttackType { get; }
	int AttackDamage { get; }

	void RegisterKill(DestructibleObject destroyedObject);
}
