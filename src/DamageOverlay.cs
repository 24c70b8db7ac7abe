/*
 * Each time the object is enabled, fades a white-tinted UI widget from opaque to clear over
 * FadeTime seconds. It then deactivates itself, so the next enable replays the fade.
 */
using UnityEngine;

public class DamageOverlay : MonoBehaviour
{
	private float CurrentAlpha;
	public float FadeTime = 1;
	private float FadeCounter;

	private UIWidget Widget;

	public void Awake()
	{
		Widget = GetComponent<UIWidget>();
	}

	public void OnEnable()
	{
		FadeCounter = FadeTime;
		CurrentAlpha = 1f;
	}

	public void Update()
	{
		FadeCounter -= Time.deltaTime;
		if (FadeCounter <= 0f)
		{
			gameObject.SetActive(false);
		}
		else
		{
			// With a FadeTime of 1, alpha is 0.75 after 0.25 s.
			CurrentAlpha = FadeCounter / FadeTime;
			Widget.color = new Color(1, 1, 1, CurrentAlpha);
		}
	}
}
