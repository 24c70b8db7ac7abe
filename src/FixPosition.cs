/*
 * Pins the object to its starting x and to z 0 every frame, and zeroes horizontal velocity so it
 * only moves vertically.
 */
using UnityEngine;

public class FixPosition : MonoBehaviour
{
	private Vector2 Position;

	public void Start()
	{
		Position = transform.position;
	}

	public void LateUpdate()
	{
		transform.position = new Vector3(Position.x, transform.position.y, 0f);
		rigidbody2D.velocity = new Vector2(0f, rigidbody2D.velocity.y);
	}
}
