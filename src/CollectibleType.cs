/*
 * A pick-up kind and its index in CollectiblePoolManager.CollectiblePools. Values 0-2 are a dead
 * zombie's rare random drop; scrap is dropped on its own, bolts come from crossbow bolts and
 * objectives are placed in the level.
 */
public enum CollectibleType
{
	RANDOM_BOX = 0,
	HEALTH = 1,
	AMMO_BOX = 2,
	SCRAP = 3,
	CROSSBOW_BOLT = 4,
	OBJECTIVE = 5
}
