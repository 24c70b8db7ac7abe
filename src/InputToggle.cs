/*
 * Lets the player choose between dynamic and fixed on-screen sticks. It stores the choice in
 * `GlobalData`, highlights the chosen button with an explanation text, and re-creates the
 * joysticks when an input controller is attached.
 */
using UnityEngine;

public class InputToggle : MonoBehaviour {

    public UIButton DynamicButton;
    public UIButton FixedButton;
    public UILabel TextLabel;

    public InputController InputController;

	// Use this for initialization
	public void Start () {
        InitButtons();
	}

    public void DynamicPressed()
    {
        Singleton<GlobalData>.Instance.InputType = Input_Type.DYNAMIC_STICKS;
        InitButtons();

        // `InputController` may be unset, for example when the toggle appears in a menu without
        // joysticks.
        if(InputController != null)
        {
            InputController.InitJoysticks();
        }
    }

    public void FixedPressed()
    {
        Singleton<GlobalData>.Instance.InputType = Input_Type.FIXED_STICKS;
        InitButtons();
       
       if(InputController != null)
        {
            InputController.InitJoysticks();
        }
    }

    /// <summary>
    /// Reads the stored input type, so the buttons reflect `GlobalData` whichever way it was set.
    /// The chosen button turns red and the other reverts to its default color.
    /// </summary>
    public void InitButtons()
    {
        if(Singleton<GlobalData>.Instance.InputType == Input_Type.DYNAMIC_STICKS)
        {
            DynamicButton.defaultColor = Color.red;
            FixedButton.ResetDefaultColor();

            TextLabel.text = "Movement and attack sticks are placed where you touch and move if pushed too far away.";
        }
        else
        {
            FixedButton.defaultColor = Color.red;
            DynamicButton.ResetDefaultColor();

            TextLabel.text = "Movement and attack sticks stay in the same position.";
        }
    }
}
