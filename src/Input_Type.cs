/*
 * Which touch sticks the player uses, saved as an int in PlayerPrefs "InputType" (0 by default).
 */
public enum Input_Type
{
	DYNAMIC_STICKS = 0,
	FIXED_STICKS = 1
}
