/*
 * Holds the move and shoot directions that the active joysticks write each frame. It enables the
 * dynamic or the fixed pair of sticks according to GlobalData.InputType, and DisableAll hides all
 * four.
 */
using UnityEngine;

public class InputController : MonoBehaviour
{
	public Vector2 MoveDirection = Vector2.zero;
	public Vector2 ShootDirection = Vector2.zero;
	public bool Shooting;
	public GameObject DynamicLeftStick;
	public GameObject DynamicRightStick;
	public GameObject FixedLeftStick;
	public GameObject FixedRightStick;

	public void Awake()
	{
		InitJoysticks();
	}

	public void InitJoysticks()
	{
		// Any value other than Dynamic selects the fixed sticks, and the method can be called
		// again after the setting changes.
		if (Singleton<GlobalData>.Instance.InputType == Input_Type.DYNAMIC_STICKS)
		{
			FixedLeftStick.SetActive(false);
			FixedRightStick.SetActive(false);
			DynamicLeftStick.SetActive(true);
			DynamicRightStick.SetActive(true);
		}
		else
		{
			DynamicLeftStick.SetActive(false);
			DynamicRightStick.SetActive(false);
			FixedLeftStick.SetActive(true);
			FixedRightStick.SetActive(true);
		}
	}

	public void DisableAll()
	{
		DynamicLeftStick.SetActive(false);
		DynamicRightStick.SetActive(false);
		FixedLeftStick.SetActive(false);
		FixedRightStick.SetActive(false);
	}
}
