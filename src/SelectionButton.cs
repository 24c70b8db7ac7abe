/*
 * One button of a SelectionButtonHandler's group. AssignStartColor remembers the button's normal
 * colour; selecting shows SelectColor and deselecting restores the normal one. A click tells the
 * handler which of its buttons was chosen.
 */
using UnityEngine;

public class SelectionButton : MonoBehaviour
{
	public SelectionButtonHandler Handler;
	public Color SelectColor = Color.red;

	private Color StartColor;

	public virtual void AssignStartColor()
	{
		StartColor = GetComponent<UIButton>().defaultColor;
	}

	public void SelectButton()
	{
		GetComponent<UIButton>().defaultColor = SelectColor;
	}

	public void DeselectButton()
	{
		GetComponent<UIButton>().defaultColor = StartColor;
	}

	public void OnButtonClicked()
	{
		Handler.ButtonSelected(Handler.Buttons.IndexOf(this));
	}
}
