/*
 * The game mode of the selected level; sent over the network as its int.
 */
public enum LevelType
{
	SURVIVAL = 0,
	CAMPAGIN = 1
}
