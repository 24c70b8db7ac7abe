/*
 * An on/off button: each click flips State, and the button shows OnColor while on and its own
 * colour while off.
 */
using UnityEngine;

public class ToggleButton : MonoBehaviour
{
	public Color OnColor = Color.red;

	private bool _State;

	public bool State
	{
		get { return _State; }
		set
		{
			_State = value;

			if (_State)
				GetComponent<UIButton>().defaultColor = OnColor;
			else
				GetComponent<UIButton>().ResetDefaultColor();
		}
	}

	public void OnButtonClicked()
	{
		State = !State;
	}
}
