/*
 * While a DestructibleObject with a Rigidbody2D stays in the trigger, adds speed along the belt's
 * up axis to its AdditionalVelocity every physics step. Reverse flips the sign and plays the belt
 * tween backward or forward to match.
 */
using UnityEngine;

public class Conveyor : MonoBehaviour
{
	public float speed = 1f;

	public void OnTriggerStay2D(Collider2D hit)
	{
		var dest = hit.gameObject.GetComponent<DestructibleObject>();
		if (dest != null && dest.rigidbody2D)
		{
			dest.AdditionalVelocity += new Vector2(transform.up.x, transform.up.y) * speed;
		}
	}

	public void Reverse()
	{
		speed = -speed;
		if (speed < 0f)
		{
			GetComponent<TweenPosition>().PlayReverse();
		}
		else
		{
			GetComponent<TweenPosition>().PlayForward();
		}
	}
}
