/*
 * Stores half the screen width on Awake and clears InputController.Shooting in OnDiable.
 */
using UnityEngine;

public class JoystickButton : TouchStick
{
	public InputController InputController;

	public void Awake()
	{
		HalfScreenWidth = Screen.width * 0.5f;
	}

	public void OnDiable()
	{
		InputController.Shooting = false;
	}
}
