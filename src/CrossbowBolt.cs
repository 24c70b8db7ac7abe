using UnityEngine;

public class CrossbowBolt : Projectile {

	public override void ReturnProjectile () {

		// Drop a collectible bolt if chance is met
		if (Random.value > 0.4f)
			MonoSingleton<CollectiblePoolManager>.instance.CreateCollectibleInstance(CollectibleType.CROSSBOW_BOLT, transform.position);

		base.ReturnProjectile ();
	}
}
