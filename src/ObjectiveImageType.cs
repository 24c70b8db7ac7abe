/*
 * The HUD icon of an objective, an index into Hud.Images; NONE (0) is the entry without a sprite.
 */
public enum ObjectiveImageType
{
	NONE = 0
}
