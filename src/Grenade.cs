/*
 * A timed projectile. Awake loads ExplodeCounter with ExplodeTime, Update counts it down, and at
 * zero Explode runs. Explode shakes the camera, launches up to Shrapnel pooled shrapnel pieces in
 * random directions, plays a sound and particles, and returns the grenade to the pool. Collisions
 * are ignored. Over the network the sender streams position and velocity, and the receiver
 * extrapolates them by the message's age.
 */
using UnityEngine;

public class Grenade : Projectile {
	
	public AudioClip ExplodeClip;
	public byte Shrapnel = 25;
	public float ExplosionRange = 180.0f;
	public float ExplodeTime = 3.0f;
	protected float ExplodeCounter = 0.0f;

	public void Awake () {
		
		ExplodeCounter = ExplodeTime;
	}
	
	public virtual void Update () {
		
		ExplodeCounter -= Time.deltaTime;
		
		if (ExplodeCounter <= 0.0f)
			Explode();
	}

	public override void OnCollisionEnter2D (Collision2D hit) {}

	public void Explode () {

		// Shake camera
		Camera.main.GetComponent<CameraShake>().ExplosionShake();

		// Create explosions server side and play SFX
		CreateShrapnel();
		MonoSingleton<AudioManager>.instance.PlayClip(ExplodeClip, 0.15f);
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

			// Rotate it and increase aimcounter
			projectile.transform.Rotate(new Vector3(0.0f, 0.0f, Random.Range (-ExplosionRange, ExplosionRange)));
			
			// Assign initial colliders
			projectile.MetricKillsName	= MetricKillsName;
			// Shrapnel takes the grenade's Shooter and kill metric, so kills are recorded under
			// them.
			projectile.Shooter			= Shooter;
			projectile.Shoot ();
			// Velocity is scaled after Shoot sets it, by 0.75–1.25. Combined with a rotation in
			// ±180°, this gives an uneven spray in any direction.
			projectile.rigidbody2D.velocity *= Random.Range(0.75f, 1.25f);
			
			// Server fire it
			if (Network.isServer)
				projectile.networkView.RPC ("SetProjectileRotationAndVelocity", RPCMode.Others, projectile.transform.rotation, 
				                            new Vector3(projectile.rigidbody2D.velocity.x, projectile.rigidbody2D.velocity.y));
		}
	}

	public override void ReturnProjectile () {

		// Reset counter
		ExplodeCounter = 0.0f;
		// Loading the full fuse before pooling means the next throw waits ExplodeTime again.
		ExplodeCounter = ExplodeTime;
			
		base.ReturnProjectile ();
	}

	public override void OnSerializeNetworkView (BitStream stream, NetworkMessageInfo info) {
		
		// Sending
		if (stream.isWriting) {
			
			Vector3 pos = transform.position;
			Vector3 vel = rigidbody2D.velocity;
			stream.Serialize(ref pos);
			stream.Serialize(ref vel);
		}
		
		// Receiving
		else {
			
			Vector3 receivePos = Vector3.zero;
			Vector3 receiveVel = Vector3.zero;
			
			stream.Serialize(ref receivePos);
			stream.Serialize(ref receiveVel);

			rigidbody2D.velocity = receiveVel;
			// The target is the received position plus velocity times message age, lerped with t =
			// 0.5 + age. For example, age 0.1 s and velocity (10,0) give a target shifted by (1,0)
			// and t = 0.6. At ages of 0.5 s or more, Lerp's clamp snaps straight to the target.
			transform.position = Vector3.Lerp (transform.position, (receivePos + (receiveVel * (float)(Network.time - info.timestamp))), 0.5f + (float)(Network.time - info.timestamp));
		}
	}
}
