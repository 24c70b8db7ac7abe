/*
 * Rocket projectile that, on the server or offline, bursts on impact. It damages what it struck,
 * shakes the camera, sprays pooled shrapnel projectiles, plays a sound and an explosion effect,
 * then calls ReturnProjectile. Each shrapnel piece inherits the shell's Shooter and a fixed kill
 * metric, and the server sends each piece's random rotation and speed to clients.
 */
using UnityEngine;

public class BazookaShell : Projectile {

	public byte Shrapnel = 40;
	public float ExplosionRange = 180f;
	public AudioClip ExplodeClip;

	public void Explode()
	{
		Camera.main.GetComponent<CameraShake>().ExplosionShake();
		CreateShrapnel();
		MonoSingleton<AudioManager>.instance.PlayClip(ExplodeClip, 0.1f);
		MonoSingleton<ParticlePoolManager>.instance.CreateParticleInstance(ParticleType.EXPLOSION, transform.position, transform.rotation, true);
		ReturnProjectile();
	}

	public void CreateShrapnel()
	{
		// Stops early if the pool has no shrapnel left, so fewer than Shrapnel pieces may fly.
		for (int i = 0; i < Shrapnel; i++)
		{
			Projectile shrapnel = MonoSingleton<ProjectilePoolManager>.instance.GrabProjectileInstance(ProjectileType.SHRAPNEL, transform.position, transform.rotation);
			
			if (shrapnel == null)
			{
				return;
			}
			
			shrapnel.MetricKillsName = "boomzooka_kills";
			// With ExplosionRange 180 the extra turn spans -180 to 180 degrees, so a piece can
			// leave in any direction.
			shrapnel.transform.Rotate(new Vector3(0, 0, Random.Range(-ExplosionRange, ExplosionRange)));
			shrapnel.Shooter = Shooter;
			shrapnel.Shoot();
			// Each piece keeps 50% to 100% of its normal shot speed.
			shrapnel.rigidbody2D.velocity *= Random.Range(0.5f, 1.0f);
			if (Network.isServer)
			{
				shrapnel.networkView.RPC("SetProjectileRotationAndVelocity", RPCMode.Others, shrapnel.transform.rotation, new Vector3(shrapnel.rigidbody2D.velocity.x, shrapnel.rigidbody2D.velocity.y));
			}
		}
	}

	public override void OnCollisionEnter2D(Collision2D hit)
	{
		// Clients skip impact handling, so only the server or an offline game decides hits and
		// explosions.
		if (Network.isClient)
		{
			return;
		}
		DestructibleObject hitObstacle = hit.gameObject.GetComponent<DestructibleObject>();
		if (hitObstacle != null)
		{
			hitObstacle.DoDamage(this, AttackDamage);
		}

		Explode();
	}
}
