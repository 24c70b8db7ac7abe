/*
 * Stores half the screen width on Awake and clears InputController.Shooting in OnDisable.
 */
using UnityEngine;

public class JoystickButton : TouchStick
{
	public InputController InputController;

	public void Awake()
	{
		HalfScreenWidth = Screen.width * 0.5f;
	}

	public void OnDisable()
	{
		InputController.Shooting = false;
	}
}
