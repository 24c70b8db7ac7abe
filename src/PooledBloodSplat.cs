/*
 * Fades a splat from its starting alpha to zero over 20 seconds, then returns it to the blood
 * splat pool and resets the timer for reuse. With 10 seconds left, the alpha is half of the
 * starting value.
 */
using UnityEngine;

public class PooledBloodSplat : MonoBehaviour
{
	private float StartAlpha;
	private float CountDown = 20.0f;


	public void Awake()
	{
		StartAlpha = ((SpriteRenderer)renderer).color.a;
		CountDown = 20.0f;
	}
	
	public void Update()
	{
		CountDown -= Time.deltaTime;
		
		if(CountDown <= 0)
		{
			CountDown = 20.0f;
			MonoSingleton<BloodSplatPoolManager>.instance.ReturnSplatToPool(this);
		}
		else
		{
			((SpriteRenderer)renderer).color = new Color(1,1,1,Mathf.Lerp(0,StartAlpha,CountDown * 0.05f));
		}
	}
}
