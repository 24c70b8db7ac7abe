/*
 * Barrel that any non-melee hit destroys outright, blowing up every destructible in a radius. It
 * acts as the damage dealer for that blast and forwards kills to whoever set it off, so chained
 * explosions still credit the first attacker. Blast damage is applied only on the server or
 * offline, while sound, effects and camera shake play on every peer.
 */
using UnityEngine;

public class ExplosiveBarrell : DestructibleObject, IDamageDealer
{
	public LayerMask HitLayers;
	public float Radius = 1.0f;

	public IDamageDealer Attacker { get; set; }
	public override string DestroyedMetricName { get { return "barrels_destroyed"; } }
	public Transform Transform { get { return transform; } }
	public DamageType AttackType { get { return DamageType.EXPLOSIVE_DAMAGE; } }
	public int AttackDamage { get { return 10; }}

	public void RegisterKill(DestructibleObject destroyedObject)
	{
		if (Attacker != null)
		{
			Attacker.RegisterKill(destroyedObject);
		}
	}

	public override void DoDamage(int damage)
	{
		if (IsDestroyed())
		{
			return;
		}
		
		// Damage with no known source clears the attacker, so kills from this blast are credited
		// to no one.
		Attacker = null;
		Health.CurrentValue = 0;
		OnDestruction();
	}

	public override void DoDamage(IDamageDealer damageDealer, int damage)
	{
		if (IsDestroyed())
		{
			return;
		}

		switch (damageDealer.AttackType)
		{
			case DamageType.MELEE_DAMAGE:
			break;

			default:
			// Attacker is set before OnDestruction so RegisterKill calls from the blast reach it.
			Attacker = damageDealer;
			Health.CurrentValue = 0;
			OnDestruction();
			damageDealer.RegisterKill(this);
			break;
		}
	}

	public override void OnDestruction()
	{
		if (!Network.isClient)
		{
			// Only colliders on HitLayers within Radius are hit. Already destroyed objects are
			// skipped, which keeps chained barrels from re-triggering each other.
			Collider2D[] explodedObjects = Physics2D.OverlapCircleAll(transform.position, Radius, HitLayers);
			foreach (Collider2D explodedCollider in explodedObjects)
			{
				DestructibleObject explodedObject = explodedCollider.GetComponent<DestructibleObject>();
				if (explodedObject != null && !explodedObject.IsDestroyed())
				{
					if (explodedObject is Window)
					{
						Vector3 hitDirection = (explodedObject.transform.position - transform.position).normalized;
						// Vector3.Angle gives 0..180. A hit pointing along the window's up side is
						// mirrored to 360 minus the angle, giving a full-circle bearing; e.g. a
						// hit straight along up gives 270.
						float rotationDegrees = Vector3.Angle(hitDirection, explodedObject.transform.right);
						if (Vector3.Dot(hitDirection, explodedObject.transform.up) > 0)
						{
							rotationDegrees = 360.0f - rotationDegrees;
						}

						(explodedObject as Window).SetBrokenSpritePositioning(hitDirection, Quaternion.Euler(0, 0, explodedObject.transform.rotation.eulerAngles.z - rotationDegrees));
					}
					
					explodedObject.DoDamage(this, AttackDamage);
				}
			}
		}

		MonoSingleton<AudioManager>.instance.PlayBigExplosion(0.15f);
		MonoSingleton<SingleEffectPoolManager>.instance.CreateEffectInstance(transform.position, transform.rotation);
		MonoSingleton<ParticlePoolManager>.instance.CreateParticleInstance(ParticleType.EXPLOSION, transform.position, transform.rotation, false);
		Camera.main.GetComponent<CameraShake>().ExplosionShake();
		base.OnDestruction();
	}
}
