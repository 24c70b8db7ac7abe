/*
 * Boss bullet that flies along its local right axis and deals 1 projectile damage to any
 * destructible it hits. Player kills count under a boss metric. On every hit it switches itself
 * off in place instead of being destroyed.
 */
using UnityEngine;

public class BossProjectile : MonoBehaviour, IDamageDealer
{
	public float Speed = 5;

	public Transform Transform { get { return transform; } }
	public DamageType AttackType { get { return DamageType.PROJECTILE_DAMAGE; } }
	public int AttackDamage { get { return 1; } }

	public void RegisterKill(DestructibleObject destroyedObject)
	{
		if (destroyedObject is Player)
		{
			(destroyedObject as Player).IncrementMetric("boss_deaths");
		}
	}

	public void Shoot()
	{
		rigidbody2D.velocity = transform.right * Speed;
	}

	public virtual void OnCollisionEnter2D(Collision2D hit)
	{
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
			// The effect is placed at the first contact point, oriented like the bullet.
			MonoSingleton<ParticlePoolManager>.instance.CreateParticleInstance(ParticleType.HIT_OBSTACLE_EFFECT, hit.contacts[0].point, transform.rotation, true);
			MonoSingleton<AudioManager>.instance.PlayBulletHitClip(0.05f);
		}

		ReturnProjectile();
	}
	
	public void ReturnProjectile()
	{
		(renderer as SpriteRenderer).enabled = false;
		collider2D.enabled = false;
		rigidbody2D.Sleep();
		
		enabled = false;
	}
}
