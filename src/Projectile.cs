/*
 * Base of every pooled projectile. Shoot sends it along its right vector; on the server or offline
 * a hit damages the DestructibleObject it struck (or sparks off the obstacle) and the projectile
 * goes back to the ProjectilePoolManager, which disables it: a disabled projectile is free in its
 * pool. A kill counts for the Shooter: score, the weapon's kill metric, "ranged_kills" and the
 * destroyed object's metric.
 */
using UnityEngine;

public class Projectile : MonoBehaviour, IDamageDealer
{
	public float Speed = 10;
	public byte Damage = 1;

	public virtual Player Shooter { get; set; }
	public virtual string MetricKillsName { get; set; }
	public ProjectileType Type { get; set; }

	public Transform Transform { get { return transform; } }
	public DamageType AttackType { get { return DamageType.PROJECTILE_DAMAGE; } }
	public int AttackDamage { get { return Damage; } }

	public void RegisterKill(DestructibleObject destroyedObject)
	{
		if (Shooter == null)
			return;

		if (destroyedObject is Zombie)
		{
			Shooter.IncreaseScore((int)((Zombie)destroyedObject).EnemyType);
			Shooter.IncrementMetrics(MetricKillsName, "ranged_kills");
		}
		else if (destroyedObject is PlayerZombie)
		{
			Shooter.IncreaseScore((int)EnemyType.ZOMBIE);
			Shooter.IncrementMetrics(MetricKillsName, "ranged_kills");
		}

		Shooter.IncrementMetric(destroyedObject.DestroyedMetricName);
	}

	public void Shoot()
	{
		rigidbody2D.velocity = transform.right * Speed;
	}

	public virtual void OnCollisionEnter2D(Collision2D hit)
	{
		// Clients only show the flight; the server decides hits
		if (Network.isClient)
			return;

		DestructibleObject hitObstacle = hit.gameObject.GetComponent<DestructibleObject>();
		if (hitObstacle != null)
		{
			hitObstacle.DoDamage(this, AttackDamage);
			if (hitObstacle is Barricade)
			{
				MonoSingleton<AudioManager>.instance.PlayBulletHitClip(0.05f);
			}
		}
		else
		{
			MonoSingleton<ParticlePoolManager>.instance.CreateParticleInstance(ParticleType.HIT_OBSTACLE_EFFECT, hit.contacts[0].point, transform.rotation, true);
			MonoSingleton<AudioManager>.instance.PlayBulletHitClip(0.05f);
		}

		ReturnProjectile();
	}

	public virtual void ReturnProjectile()
	{
		MonoSingleton<ProjectilePoolManager>.instance.ReturnProjectileToPool(this);
	}

	// The object stays active so clients still get the reset and velocity RPCs on it
	[RPC]
	public virtual void PrepareProjectileForPool()
	{
		renderer.enabled = false;
		collider2D.enabled = false;
		rigidbody2D.velocity = Vector2.zero;
		rigidbody2D.Sleep();

		enabled = false;
	}

	[RPC]
	public virtual void ResetProjectile(Vector3 position, Quaternion rotation)
	{
		transform.position = position;
		transform.rotation = rotation;
		renderer.enabled = true;
		collider2D.enabled = true;

		enabled = true;
	}

	// Client side of the pool manager reusing a projectile on the server
	[RPC]
	public void ResetProjectileCaller(Vector3 position, Quaternion rotation)
	{
		ResetProjectile(position, rotation);
		gameObject.SetActive(false);
		gameObject.SetActive(true);
	}

	[RPC]
	public void SetProjectileRotationAndVelocity(Quaternion rotation, Vector3 velocity)
	{
		transform.rotation = rotation;
		rigidbody2D.velocity = velocity;
	}

	// Each peer flies its bullets from SetProjectileRotationAndVelocity; slow movers (Grenade) sync here
	public virtual void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
	{
	}
}
