using UnityEngine;
using System.Collections;

public class BurstGun : ProjectileShooter {

	public byte BurstShots		= 3;
	public float BurstTiming	= 0.1f;

	public override void ShootProjectile () {

		// Shoot the first bullet
		base.ShootProjectile ();	

		// Shoot the next {Amount} bullets over {Timeframe} time
		for (int iShot = 1; iShot < BurstShots; iShot++)
			StartCoroutine (DelayShot (iShot * BurstTiming));
	}

	public override void ClientFakeAttack (float ping) {
		
		MoveCount = Time.deltaTime;

		if (audio != null)
			audio.Play ();

		for (int iShot = 1; iShot < BurstShots; iShot++) {

			// Assign muzzle flash
			if (MuzzleFlashEffect != null)
				StartCoroutine(DelayedMuzzleFlash (ping + iShot * BurstTiming));

			// Decrement ammo
			Ammo.Subtract (1);
		}
	}

	public IEnumerator DelayShot (float time) {

		yield return new WaitForSeconds (time);

		// Do a server shot order if we can
		if (Ammo.HasItem () || Ammo.Infinite || Network.isServer) {

			Ammo.Subtract(1);
			base.ShootProjectile();
		}
	}
}
