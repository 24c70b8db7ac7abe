/*
 * How a damage dealer hurts: each DoDamage switches on it (explosions do ten times the damage,
 * fire does not harm windows, melee does not set off a flame barrel).
 */
public enum DamageType
{
	PROJECTILE_DAMAGE,
	MELEE_DAMAGE,
	FIRE_DAMAGE,
	EXPLOSIVE_DAMAGE
}
