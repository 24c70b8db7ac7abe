/*
 * A touch stick that TouchController places where a touch begins; ResetJoystick centres it so it
 * pushes nothing until moved again.
 */
using UnityEngine;

public class Joystick : TouchStick
{
	public void ResetJoystick()
	{
		PushVector = Vector2.zero;
	}
}
