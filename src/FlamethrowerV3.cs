using UnityEngine;
using System.Collections;

public class FlamethrowerV3 : ProjectileShooter {
	
	public Transform GunTransform;
	public bool SFXPlaying = false;
	public float SFXTime = 0.1f;

	public override void Start () {
		
		base.Start();
		
		// Assign start and end points
		LocalStartPoint = GunTransform.localPosition;
		LocalEndPoint	= GunTransform.localPosition + -Vector3.right * PushBack;
	}

	public override void ShootProjectile () {

		// Grab projectile
		Projectile projectile = MonoSingleton<ProjectilePoolManager>.instance.GrabProjectileInstance(ProjectileType, ShootPoint.position, ShootPoint.rotation); 

		if (projectile == null)
			return;
			
		// Rotate it and increase aimcounter
		projectile.transform.Rotate(new Vector3(0.0f, 0.0f, (1.0f - AimCounter) * Random.Range (-Spacing, Spacing)));
		
		// Assign initial colliders
		projectile.Shooter			= Attacker;
		projectile.MetricKillsName	= MetricKillName;
		projectile.Shoot ();
		projectile.rigidbody2D.velocity *= Random.Range(0.7f, 1f);

		// "Shoot" the projectile
		AimCounter -= ShotAimMod;
		
		if (AimCounter <= 0.0f)
				AimCounter = 0.0f;

        // Server fire it
        if (Network.isServer)
			projectile.networkView.RPC ("SetProjectileRotationAndVelocity", RPCMode.Others, projectile.transform.rotation, 
			                            new Vector3(projectile.rigidbody2D.velocity.x, projectile.rigidbody2D.velocity.y));

		// Play SFX
		if (!SFXPlaying)
				StartCoroutine(PlaySound());

		// Do gun valve movement
		MoveCount = ShootMoveSpeed * 2.0f;
	}

	public IEnumerator PlaySound () {
		
		MonoSingleton<AudioManager>.instance.PlayClip(ShootClip, SFXVolume);
		SFXPlaying = true;
		
		yield return new WaitForSeconds(SFXTime);
		SFXPlaying = false;
	}
	
	public override void OnDisable () {

		base.OnDisable();

		SFXPlaying = false;
	}
	
	// Update is called once per frame
	public override void Update () {
		
		// Update aim counter
		AimCounter += Time.deltaTime;
		
		// Check if we're at max aim
		if (AimCounter >= 1.0f)
				AimCounter = 1.0f;

		// Do the gun's wobble movement
		if (MoveCount <= 0.0f) {
			
			GunTransform.localPosition = LocalStartPoint;
		}
		
		else {
			
			MoveCount -= Time.deltaTime;

			// Reset if we hit the end
			if (MoveCount < 0.0f) {
				
				MoveCount = 0.0f;
			}
			
			// Do locking movement
			GunTransform.localPosition = Vector3.Lerp(LocalStartPoint, LocalEndPoint, Mathf.Min (MoveCount, ShootMoveSpeed) / ShootMoveSpeed);
		}
	}

	public override void ClientFakeAttack (float ping) {

		base.ClientFakeAttack (ping);

		MoveCount = ShootMoveSpeed * 2.0f;
	}
}
