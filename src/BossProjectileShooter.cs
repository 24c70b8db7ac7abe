/*
 * Fires pooled boss projectiles from ShootPoint and plays a short recoil slide of the shooter
 * along its local negative X axis. ShootProjectile takes a projectile from the pool, or
 * instantiates a new one and adds it to the pool when GrabInstance returns null. It then fires the
 * projectile, plays the clip, sets MoveCount to one frame's delta time and starts the muzzle flash
 * coroutine. Update reads MoveCount as the recoil state: exactly zero means at rest, and otherwise
 * it ramps up to ShootMoveSpeed and back down. Start must run before the first shot so the pool
 * has its prefab and both endpoints are captured.
 */
using UnityEngine;
using System.Collections;

public class BossProjectileShooter : MonoBehaviour {

	public Transform					ShootPoint;
	public GameObject					MuzzleFlashEffect;
	public BossProjectile				ProjectilePrefab;
	public InstancePool<BossProjectile>	ProjectilePool = new InstancePool<BossProjectile>();
	public AudioClip					ShootClip;
	public float						SFXVolume = 0.1f;

	protected Vector3					LocalStartPoint;
	protected Vector3					LocalEndPoint;
	protected float						MoveCount;
	protected bool						MoveForward;

	public float						ShootMoveSpeed = 0.1f;
	public float						PushBack = 0.025f;

	public void Start () {

		// Assign prefab to pool
		ProjectilePool.InstancePrefab = ProjectilePrefab;

		// Grab start and end positions
		LocalStartPoint = this.transform.localPosition;
		// The end point sits PushBack units along local -X, so with the default 0.025 the recoil
		// moves the shooter 0.025 units left of where it started.
		LocalEndPoint	= this.transform.localPosition + -Vector3.right * PushBack;
		MoveCount		= 0.0f;
	}

	// Muzzle Flash
	public IEnumerator MuzzleFlash () {

		MuzzleFlashEffect.SetActive(true);
		yield return new WaitForSeconds (0.05f);
		MuzzleFlashEffect.SetActive (false);
	}

	public void Update () {

		// Exact zero is the rest state. ShootProjectile sets MoveCount to a nonzero deltaTime, so
		// the frame after a shot enters the forward branch.
		if (MoveCount == 0.0f) {
			
			this.transform.localPosition = LocalStartPoint;
			MoveForward = true;
		}
        else if (MoveForward) {

			MoveCount += Time.deltaTime;

			if (MoveCount >= ShootMoveSpeed)
					MoveForward = false;

			// On the frame MoveCount passes ShootMoveSpeed the ratio exceeds 1, and Lerp clamps
			// it, so the shooter stops exactly at LocalEndPoint. For example, 0.11 / 0.1 gives the
			// end point.
			this.transform.localPosition = Vector3.Lerp(LocalStartPoint, LocalEndPoint, MoveCount / ShootMoveSpeed);
		}

		else {

			MoveCount -= Time.deltaTime;

			// Clamping to exactly 0.0 lets the rest branch match on the next frame and snap the
			// shooter back to LocalStartPoint.
			if (MoveCount < 0.0f) {

				MoveCount = 0.0f;
				MoveForward = true;
			}

			this.transform.localPosition = Vector3.Lerp(LocalStartPoint, LocalEndPoint, MoveCount / ShootMoveSpeed);
		}
	}

	public void OnDisable () {

		// Disable muzzle flash
		if (MuzzleFlashEffect != null)
				MuzzleFlashEffect.SetActive(false);
	}

	public void ShootProjectile () {

		if (!enabled)
				return;

		// Grab the next projectile
		BossProjectile projectile = ProjectilePool.GrabInstance();

		// Create a new one if we don't have one available
		if (projectile == null) {
			projectile = Instantiate(ProjectilePrefab, ShootPoint.position, ShootPoint.rotation) as BossProjectile;
			ProjectilePool.Add(projectile);
		}

		// Otherwise just revive and teleport it
		else {
			projectile.transform.position	= ShootPoint.position;
			projectile.transform.rotation	= ShootPoint.rotation;
			projectile.enabled				= true;
			((SpriteRenderer)projectile.renderer).enabled = true;
			projectile.collider2D.enabled	= true;
		}

        // Shoot the projectile
		projectile.Shoot();

		// Play SFX
		MonoSingleton<AudioManager>.instance.PlayClip(ShootClip, SFXVolume);

		// Do gun valve movement
		MoveCount = Time.deltaTime;

		// Start muzzle effect
		if (MuzzleFlashEffect != null)
				StartCoroutine(MuzzleFlash ());
	}
}
