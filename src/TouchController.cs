/*
 * Gives the first new touch on each screen half to the left or right Joystick, moves that stick to
 * the touch's viewport point and resets it. Each slot holds a fingerId, or -1 when free, and keeps
 * it until that touch ends.
 */
using UnityEngine;

public class TouchController : MonoBehaviour
{
	public Joystick LeftStick;
	public Joystick RightStick;
	private int LeftFingerId = -1;
	private int RightFingerId = -1;

	public void Update()
	{
		if (Input.touchCount > 0)
		{
			float half = Screen.width * 0.5f;
			for (int i = 0; i < Input.touchCount; i++)
			{
				var touch = Input.touches[i];
				if (touch.phase == TouchPhase.Began)
				{
					if (touch.position.x < half)
					{
						if (LeftFingerId == -1)
						{
							LeftFingerId = touch.fingerId;
							LeftStick.transform.position = Camera.main.ScreenToViewportPoint(touch.position);
							LeftStick.ResetJoystick();
						}
					}
					else if (RightFingerId == -1)
					{
						RightFingerId = touch.fingerId;
						RightStick.transform.position = Camera.main.ScreenToViewportPoint(touch.position);
						RightStick.ResetJoystick();
					}
				}
				// Stops scanning once both sides are claimed.
				if (RightFingerId != -1 && LeftFingerId != -1)
				{
					break;
				}
			}
		}
		if (LeftFingerId != -1 && TouchEnded(LeftFingerId))
		{
			LeftFingerId = -1;
		}
		if (RightFingerId != -1 && TouchEnded(RightFingerId))
		{
			RightFingerId = -1;
		}
	}

	// A finger's touch is over once it has ended or is no longer among the touches.
	private bool TouchEnded(int fingerId)
	{
		foreach (var touch in Input.touches)
		{
			if (touch.fingerId == fingerId)
			{
				return touch.phase == TouchPhase.Ended;
			}
		}
		return true;
	}
}
