/*
 * A joystick fixed at its anchor. A touch is captured if it begins on its screen half within
 * TouchRadius + 0.2 world units of the anchor, and it is then followed by fingerId. Each
 * LateUpdate turns the finger offset into PushVector, draws the thumb at anchor + PushVector ×
 * TouchRadius, and writes the vector to InputController. On release the thumb snaps back and the
 * vector is zero.
 */
using UnityEngine;

public class FixedJoystick : TouchStick
{
	public bool LeftStick;
	public float DeadZone;
	public float TouchRadius = 0.5f;
	public SpriteRenderer Anchor;
	public SpriteRenderer Thumb;
	public InputController InputController;
	public Camera InputCamera;
	private int TouchFinger = -1;
	private int TouchIndex = -1;
	private Vector2 ScreenPosition = Vector2.zero;

	public void Awake()
	{
		HalfScreenWidth = Screen.width * 0.5f;
	}

	public void LateUpdate()
	{
		if (TouchIndex == -1 && Input.touchCount > 0)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				var touch = Input.touches[i];
				if (touch.phase == TouchPhase.Began)
				{
					if (touch.position.x < HalfScreenWidth && LeftStick)
					{
						var position = InputCamera.ScreenToWorldPoint(touch.position);
						// The 0.2 margin lets a touch just outside the ring grab it; for example,
						// radius 0.5 accepts touches up to 0.7 from the anchor.
						if (Vector3.Distance(position, Anchor.transform.position) <= TouchRadius + 0.2f)
						{
							TouchFinger = touch.fingerId;
							TouchIndex = i;
							ScreenPosition = touch.position;
						}
					}
					else if (touch.position.x >= HalfScreenWidth && !LeftStick)
					{
						var position = InputCamera.ScreenToWorldPoint(touch.position);
						if (Vector3.Distance(position, Anchor.transform.position) <= TouchRadius + 0.2f)
						{
							TouchFinger = touch.fingerId;
							TouchIndex = i;
							ScreenPosition = touch.position;
						}
					}
				}
			}
		}
		if (TouchFinger != -1)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				if (Input.touches[i].fingerId == TouchFinger)
				{
					TouchIndex = i;
					break;
				}
			}
		}
		if (TouchIndex != -1 && (Input.GetTouch(TouchIndex).phase == TouchPhase.Ended || Input.GetTouch(TouchIndex).phase == TouchPhase.Canceled))
		{
			TouchIndex = -1;
			TouchFinger = -1;
			PushVector = Vector2.zero;
			Thumb.transform.position = Anchor.transform.position;
		}
		else if (TouchFinger != -1)
		{
			// Includes Began, so the capture frame already pushes. The push is zero within
			// DeadZone, linear up to TouchRadius, and length 1 beyond it.
			if (Input.GetTouch(TouchIndex).phase == TouchPhase.Moved || Input.GetTouch(TouchIndex).phase == TouchPhase.Began)
			{
				Vector2 fingerOffset = InputCamera.ScreenToWorldPoint(Input.GetTouch(TouchIndex).position) - Anchor.transform.position;
				if (fingerOffset.sqrMagnitude >= DeadZone * DeadZone)
				{
					if (fingerOffset.sqrMagnitude >= TouchRadius * TouchRadius)
					{
						PushVector = fingerOffset.normalized;
					}
					else
					{
						PushVector = fingerOffset.normalized * (fingerOffset.magnitude / TouchRadius);
					}
				}
				else
				{
					PushVector = Vector2.zero;
				}
			}
			// PushVector's length never exceeds 1, so the thumb stays on the ring; for example, a
			// drag 2 units right with radius 0.5 shows the thumb 0.5 right.
			Vector2 thumbOffset = PushVector * TouchRadius;
			Thumb.transform.position = Anchor.transform.position + new Vector3(thumbOffset.x, thumbOffset.y, 0f);
		}
		if (LeftStick)
		{
			InputController.MoveDirection = PushVector;
		}
		else
		{
			InputController.ShootDirection = PushVector;
		}
	}
}
