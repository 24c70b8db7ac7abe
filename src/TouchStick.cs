/*
 * Base for the sticks: holds the PushVector each one publishes and a static half-screen width
 * shared by all of them.
 */
using UnityEngine;

public class TouchStick : MonoBehaviour
{
	public Vector2 PushVector { get; set; }

	protected static float HalfScreenWidth;
}
