/*
 * A projectile kind and its index in ProjectilePoolManager.ProjectilePools, one per projectile
 * prefab a shooter, explosion or barrel fires.
 */
public enum ProjectileType
{
	BULLET = 0,
	SHRAPNEL = 1,
	CROSSBOW_BOLT = 2,
	GRENADE = 3,
	MINE = 4,
	GRENADE_SHELL = 5,
	BAZOOKA_SHELL = 6,
	FLAME = 7,
	FLAMETHROWER_FLAME = 8
}
