/*
 * Destructible boss arm that takes damage from projectiles hitting it. When destroyed it disables
 * its shooter and swaps itself for a broken-arm object.
 */
using UnityEngine;

public class BossArmObject : DestructibleObject
{
	public GameObject BrokenArm;

	public override string DestroyedMetricName { get { return "boss_arm"; } }

	public override void OnDestruction()
	{
		GetComponent<BossProjectileShooter>().enabled = false;
		OnFire[] onFire = GetComponentsInChildren<OnFire>();
		foreach (OnFire fire in onFire)
		{
			// Fire effects are unparented before going back to the pool, so deactivating the arm
			// below does not disable them.
			fire.OnFireEffect.transform.parent = null;
			MonoSingleton<ParticlePoolManager>.instance.ReturnParticleToPool(fire.OnFireEffect);
		}
		
		gameObject.SetActive(false);
		BrokenArm.SetActive(true);
	}

	public void OnCollisionEnter2D(Collision2D other)
	{
		Projectile projectile = other.gameObject.GetComponent<Projectile>();
		if (projectile != null)
		{
			DoDamage(projectile, (int)projectile.Damage);
		}
	}
}
