/*
 * Barrel that any non-melee hit destroys outright. It explodes with sound, particles and a small
 * camera shake and sprays pooled flame projectiles in random directions. The flames carry the kill
 * metric and shooter of the projectile or melee attack that set it off. On the server their random
 * rotation and speed are sent to clients.
 */
using UnityEngine;

public class FlameBarrel : DestructibleObject
{
	public int Shrapnel = 10;

	public override string DestroyedMetricName { get { return "barrels_destroyed"; } }

	public IDamageDealer Attacker { get; set; }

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
			Attacker = damageDealer;
			OnDestruction();
			damageDealer.RegisterKill(this);
			break;
		}
	}

	public override void OnDestruction()
	{
		MonoSingleton<AudioManager>.instance.PlayBigExplosion(0.1f);
		MonoSingleton<ParticlePoolManager>.instance.CreateParticleInstance(ParticleType.EXPLOSION, transform.position, transform.rotation, false);
		Camera.main.GetComponent<CameraShake>().MiniShake();

		CreateShrapnel();
		base.OnDestruction();
	}

	public void CreateShrapnel()
	{
		// Turning off its own collider first keeps the flames, spawned at the barrel's centre,
		// from hitting it.
		collider2D.enabled = false;

		for (int i = 0; i < Shrapnel; i++)
		{
			Projectile newProjectile = MonoSingleton<ProjectilePoolManager>.instance.GrabProjectileInstance(ProjectileType.FLAME, transform.position, transform.rotation);
			// An empty pool ends the spray early.
			if (newProjectile == null)
			{
				return;
			}

			newProjectile.transform.Rotate(new Vector3(0, 0, Random.Range(0f, 360f)));
			// With no recorded attacker of these kinds, the pooled flame keeps whatever metric and
			// shooter it already had.
			if (Attacker is Projectile)
			{
				newProjectile.MetricKillsName = (Attacker as Projectile).MetricKillsName;
				newProjectile.Shooter = (Attacker as Projectile).Shooter;
			}
			else if (Attacker is MeleeAttack)
			{
				newProjectile.MetricKillsName = (Attacker as MeleeAttack).WeaponKillMetric;
				newProjectile.Shooter = (Attacker as MeleeAttack).Attacker;
			}

			newProjectile.Shoot();
			// Each flame keeps 10% to 120% of its normal shot speed.
			newProjectile.rigidbody2D.velocity *= Random.Range(0.1f, 1.2f);
			if (Network.isServer)
			{
				newProjectile.networkView.RPC("SetProjectileRotationAndVelocity", RPCMode.Others, newProjectile.transform.rotation, new Vector3(newProjectile.rigidbody2D.velocity.x, newProjectile.rigidbody2D.velocity.y));
			}
		}
	}
}
