/*
 * PowerOn sets the overlay sprite to black at 20% opacity.
 */
using UnityEngine;

public class LightOverlay : MonoBehaviour 
{
	public void PowerOn()
	{
		((SpriteRenderer)renderer).color = new Color(0,0,0,0.2f);
	}
}
