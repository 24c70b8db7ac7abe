/*
 * Halves the velocity of each rigidbody reported inside the trigger, once per physics step.
 */
using UnityEngine;
using System.Collections.Generic;

public class Slime : MonoBehaviour 
{
	List<Rigidbody2D> Bodies = new List<Rigidbody2D>();
	
	public void OnTriggerStay2D(Collider2D other)
	{
		if (other.rigidbody2D != null)
			Bodies.Add(other.rigidbody2D);
	}
	
	public void FixedUpdate()
	{
		foreach (Rigidbody2D body in Bodies)
		{
			if (body != null)
				body.velocity *= 0.5f;
		}

		// The list is cleared each step, so only bodies reported again are slowed next time.
		Bodies.Clear();
	}
}
