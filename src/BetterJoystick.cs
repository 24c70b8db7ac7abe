/*
 * A floating joystick: a touch that begins on its half of the screen places the anchor there, the
 * left half for LeftStick and the right half otherwise. The finger is followed by fingerId,
 * because touch indices shift as other fingers lift. Each LateUpdate writes the push vector from
 * anchor to finger to InputController as the move or shoot direction. Dragging past the tether
 * radius pulls the anchor after the thumb, and idle sprites are drawn at half alpha.
 */
using UnityEngine;

public class BetterJoystick : TouchStick
{
	public bool LeftStick;
	public float DeadZone;
	public float TouchRadius = 0.5f;
	public float TeatherRadius = 0.6f;
	public SpriteRenderer Anchor;
	public SpriteRenderer Thumb;
	public InputController InputController;
	public Camera InputCamera;
	/// <summary>
	/// TouchFinger is the followed fingerId and TouchIndex is its slot in Input.touches this frame;
	/// both are -1 while idle.
	/// </summary>
	private int TouchFinger = -1;
	private int TouchIndex = -1;
	/// <summary>
	/// The anchor is kept in screen coordinates and converted back to world space at the end of
	/// every frame.
	/// </summary>
	private Vector2 ScreenPosition = Vector2.zero;

	public void Awake()
	{
		HalfScreenWidth = Screen.width * 0.5f;
		Thumb.color = new Color(1f, 1f, 1f, 0.5f);
		Anchor.color = new Color(1f, 1f, 1f, 0.5f);
	}

	public void LateUpdate()
	{
		// The loop does not break, so if several touches begin on this side in one frame, the last
		// one in the list is kept.
		if (TouchIndex == -1 && Input.touchCount > 0)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				var touch = Input.touches[i];
				if (touch.phase == TouchPhase.Began)
				{
					if (touch.position.x < HalfScreenWidth && LeftStick)
					{
						TouchFinger = touch.fingerId;
						TouchIndex = i;
						transform.position = InputCamera.ScreenToWorldPoint(touch.position);
						Anchor.transform.position = transform.position;
						ScreenPosition = touch.position;
						Thumb.color = new Color(1f, 1f, 1f, 1f);
						Anchor.color = new Color(1f, 1f, 1f, 1f);
					}
					else if (touch.position.x >= HalfScreenWidth && !LeftStick)
					{
						TouchFinger = touch.fingerId;
						TouchIndex = i;
						transform.position = InputCamera.ScreenToWorldPoint(touch.position);
						Anchor.transform.position = transform.position;
						ScreenPosition = touch.position;
						Thumb.color = new Color(1f, 1f, 1f, 1f);
						Anchor.color = new Color(1f, 1f, 1f, 1f);
					}
				}
			}
		}
		if (TouchFinger != -1)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				// Re-finds the finger's current index, because indices can change between frames.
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
			Thumb.color = new Color(1f, 1f, 1f, 0.5f);
			Anchor.color = new Color(1f, 1f, 1f, 0.5f);
		}
		else if (TouchFinger != -1)
		{
			if (Input.GetTouch(TouchIndex).phase == TouchPhase.Moved)
			{
				Vector2 fingerOffset = InputCamera.ScreenToWorldPoint(Input.GetTouch(TouchIndex).position) - Anchor.transform.position;
				// Inside DeadZone the push is zero. Between DeadZone and TouchRadius the length
				// grows linearly; for example radius 0.5 and distance 0.25 gives 0.5. From
				// TouchRadius outward the length is 1.
				if (fingerOffset.sqrMagnitude >= DeadZone * DeadZone)
				{
					if (fingerOffset.sqrMagnitude >= TeatherRadius * TeatherRadius)
					{
						PushVector = fingerOffset.normalized;
						Thumb.transform.position = InputCamera.ScreenToWorldPoint(Input.GetTouch(TouchIndex).position);
						// Moves the anchor to sit exactly TeatherRadius behind the thumb; for
						// example, a thumb 0.9 right of the anchor with radius 0.6 moves the
						// anchor 0.3 right.
						ScreenPosition = InputCamera.WorldToScreenPoint(Thumb.transform.position - (Vector3)(PushVector * TeatherRadius));
					}
					else if (fingerOffset.sqrMagnitude >= TouchRadius * TouchRadius)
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
			Thumb.transform.position = InputCamera.ScreenToWorldPoint(Input.GetTouch(TouchIndex).position);
			Anchor.transform.position = InputCamera.ScreenToWorldPoint(ScreenPosition);
		}
		// Written every frame even when idle, so a release sets the direction to zero.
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
