using UnityEngine;

public class GrenadeShell : Projectile {
	
	public AudioClip ExplodeClip;
	public byte Shrapnel = 20;
	public float ExplosionRange = 180.0f;

	public void Explode () {
		
		// Shake camera
		Camera.main.GetComponent<CameraShake>().ExplosionShake();
		
		// Create explosions server side and play SFX
		CreateShrapnel();
		MonoSingleton<AudioManager>.instance.PlayClip(ExplodeClip, 0.1f);
		MonoSingleton<ParticlePoolManager>.instance.CreateParticleInstance(ParticleType.EXPLOSION, transform.position, transform.rotation, true);
		ReturnProjectile();
	}
	
	public void CreateShrapnel () {
		
		// Create shrapnel
		for (int shrap = 0; shrap < Shrapnel; shrap ++) {
			
			// Grab projectile
			Projectile projectile = MonoSingleton<ProjectilePoolManager>.instance.GrabProjectileInstance(ProjectileType.SHRAPNEL, transform.position, transform.rotation);
			
			// Leave if no projectiles
			if (projectile == null)
				return;

			projectile.MetricKillsName = "scrap_boom_kills";
			
			// Rotate it and increase aimcounter
			projectile.transform.Rotate(new Vector3(0.0f, 0.0f, Random.Range (-ExplosionRange, ExplosionRange)));
			
			// Assign initial colliders
			projectile.Shooter = Shooter;
			projectile.Shoot ();
			projectile.rigidbody2D.velocity *= Random.Range(0.5f, 1f);
			
			// Server fire it
			if (Network.isServer)
				projectile.networkView.RPC ("SetProjectileRotationAndVelocity", RPCMode.Others, projectile.transform.rotation, 
				                            new Vector3(projectile.rigidbody2D.velocity.x, projectile.rigidbody2D.velocity.y));
		}
	}

	public void Update () {

		// Detonate once slowed
		if (rigidbody2D.velocity.sqrMagnitude < 0.25f)
				Explode();
	}

	public override void OnCollisionEnter2D (Collision2D hit) {
		
		// Ignore if we're on a client
		if (Network.isClient)
			return;

		// Check if we have an object
		DestructibleObject damagedObject = hit.gameObject.GetComponent<DestructibleObject>();
		
		if (damagedObject != null) {
			
			// Do damage
			damagedObject.DoDamage(this, AttackDamage);
		}
		
		Explode ();
	}
}
