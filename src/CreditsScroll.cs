/*
 * Keeps the credits scroll view drifting upward every frame until the player first drags it, then
 * stops driving it.
 */
using UnityEngine;

public class CreditsScroll : MonoBehaviour
{
	public UIScrollView Scroller;

	public void LateUpdate()
	{
		if (Scroller.isDragging)
		{
			enabled = false;
		}
		Scroller.currentMomentum = new Vector3(0f, 0.003f, 0f);
	}
}
