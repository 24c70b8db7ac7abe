/*
 * One HUD objective icon, listed in Hud.Images at its ObjectiveImageType: the sprite (none for
 * NONE) and the uniform scale it is shown at.
 */
using UnityEngine;

[System.Serializable]
public class ObjectiveImage
{
	public Sprite Image;
	public float Scale = 1.0f;
}
