/*
 * Shows an effect sprite for 30 seconds, then returns it to SingleEffectPoolManager. Mathf.Lerp
 * clamps its factor, so the alpha stays at the starting value until 20 seconds remain and then
 * fades; with 10 seconds left it is half.
 */
using UnityEngine;

public class PooledSingleEffect : MonoBehaviour 
{
	private float StartAlpha;
	private float CountDown = 30.0f;

	public void Awake()
	{
		StartAlpha = ((SpriteRenderer)renderer).color.a;
		CountDown = 30.0f;
	}
	
	public void Update()
	{
		CountDown -= Time.deltaTime;
		
		if(CountDown <= 0)
		{
			CountDown = 30.0f;
			MonoSingleton<SingleEffectPoolManager>.instance.ReturnSingeEffectToPool(this);
		}
		else
		{
			((SpriteRenderer)renderer).color = new Color(1,1,1,Mathf.Lerp(0,StartAlpha,CountDown * 0.05f));
		}
	}
}
