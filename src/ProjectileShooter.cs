/*
 * A gun that fires pooled projectiles of its ProjectileType from ShootPoint. Each attack shoots one
 * and spends a round unless the ammo is infinite; the shot kicks the gun back along its local x,
 * flashes the muzzle and widens the spread (AimCounter), which closes again over a second.
 * Clients only fake the shot: recoil, sound, flash and the owner's ammo count.
 */
using UnityEngine;
using System.Collections;

public class ProjectileShooter : Weapon
{
	public ProjectileType ProjectileType;
	public Transform ShootPoint;
	public GameObject MuzzleFlashEffect;
	public AudioClip ShootClip;
	public float SFXVolume = 0.1f;
	public string MetricKillName;

	public float Spacing = 10.0f;
	public float ShotAimMod = 0.1f;
	public float ShootMoveSpeed = 0.1f;
	public float PushBack = 0.025f;

	protected float AimCounter;
	protected float MoveCount;
	protected Vector3 LocalStartPoint;
	protected Vector3 LocalEndPoint;
	private bool MoveForward;

	public override void Start()
	{
		base.Start();

		// Grab start and end positions
		LocalStartPoint = transform.localPosition;
		LocalEndPoint = transform.localPosition + -Vector3.right * PushBack;
		MoveCount = 0.0f;
		AimCounter = 1.0f;
	}

	public override void StartAttack()
	{
		ShootProjectile();

		if (!Ammo.Infinite)
			Ammo.Subtract(1);
	}

	public virtual void ShootProjectile()
	{
		// Grab projectile
		Projectile projectile = MonoSingleton<ProjectilePoolManager>.instance.GrabProjectileInstance(ProjectileType, ShootPoint.position, ShootPoint.rotation);

		if (projectile == null)
			return;

		// Spread by how far the aim has opened
		projectile.transform.Rotate(new Vector3(0.0f, 0.0f, (1.0f - AimCounter) * Random.Range(-Spacing, Spacing)));

		projectile.Shooter = Attacker;
		projectile.MetricKillsName = MetricKillName;
		projectile.Shoot();

		AimCounter -= ShotAimMod;

		if (AimCounter <= 0.0f)
			AimCounter = 0.0f;

		// Server fire it
		if (Network.isServer)
			projectile.networkView.RPC("SetProjectileRotationAndVelocity", RPCMode.Others, projectile.transform.rotation,
			                           new Vector3(projectile.rigidbody2D.velocity.x, projectile.rigidbody2D.velocity.y));

		MonoSingleton<AudioManager>.instance.PlayClip(ShootClip, SFXVolume);

		// Do gun valve movement
		MoveCount = Time.deltaTime;

		if (MuzzleFlashEffect != null)
			StartCoroutine(DelayedMuzzleFlash(0.0f));
	}

	public override void ClientFakeAttack(float ping)
	{
		MoveCount = Time.deltaTime;

		MonoSingleton<AudioManager>.instance.PlayClip(ShootClip, SFXVolume);

		if (MuzzleFlashEffect != null)
			StartCoroutine(DelayedMuzzleFlash(ping));

		if (!Ammo.Infinite)
			Ammo.Subtract(1);
	}

	public IEnumerator DelayedMuzzleFlash(float ping)
	{
		yield return new WaitForSeconds(ping);

		MuzzleFlashEffect.SetActive(true);
		yield return new WaitForSeconds(0.05f);
		MuzzleFlashEffect.SetActive(false);
	}

	public virtual void Update()
	{
		// Aim closes back in
		AimCounter += Time.deltaTime;

		if (AimCounter >= 1.0f)
			AimCounter = 1.0f;

		// Recoil: slide back to the end point, then return
		if (MoveCount == 0.0f)
		{
			transform.localPosition = LocalStartPoint;
			MoveForward = true;
		}
		else if (MoveForward)
		{
			MoveCount += Time.deltaTime;

			if (MoveCount >= ShootMoveSpeed)
				MoveForward = false;

			transform.localPosition = Vector3.Lerp(LocalStartPoint, LocalEndPoint, MoveCount / ShootMoveSpeed);
		}
		else
		{
			MoveCount -= Time.deltaTime;

			if (MoveCount < 0.0f)
			{
				MoveCount = 0.0f;
				MoveForward = true;
			}

			transform.localPosition = Vector3.Lerp(LocalStartPoint, LocalEndPoint, MoveCount / ShootMoveSpeed);
		}
	}

	public virtual void OnDisable()
	{
		// Disable muzzle flash and let the gun settle back when shown again
		if (MuzzleFlashEffect != null)
			MuzzleFlashEffect.SetActive(false);

		MoveCount = 0.0f;
	}
}
