/*
 * A particle effect and its index in ParticlePoolManager.ParticlePools. Index 3 is a pool no
 * code names.
 */
public enum ParticleType
{
	HIT_EFFECT = 0,
	HIT_OBSTACLE_EFFECT = 1,
	EXPLOSION = 2,
	ON_FIRE = 4
}
