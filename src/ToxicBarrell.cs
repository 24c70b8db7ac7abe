/*
 * Barrel that any non-melee hit destroys outright. It explodes with sound, particles and a small
 * camera shake and leaves a slime object behind. Kills are registered to the damage dealer after
 * destruction.
 */
using UnityEngine;

public class ToxicBarrell : DestructibleObject {

	public GameObject Slime;

	public override string DestroyedMetricName { get { return "barrels_destroyed"; } }

	public override void DoDamage(int damage)
	{
		if (IsDestroyed())
		{
			return;
		}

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
			Health.CurrentValue = 0;
			OnDestruction();
			damageDealer.RegisterKill(this);
			break;
		}
	}

	public override void OnDestruction()
	{
		MonoSingleton<AudioManager>.instance.PlayBigExplosion(0.1f);
		// Unparenting keeps the slime at its world position, free of the barrel's transform and
		// active state.
		Slime.transform.parent = null;
		Slime.SetActive(true);
		MonoSingleton<ParticlePoolManager>.instance.CreateParticleInstance(ParticleType.EXPLOSION, transform.position, transform.rotation, false);
		Camera.main.GetComponent<CameraShake>().MiniShake();

		base.OnDestruction();
	}
}
