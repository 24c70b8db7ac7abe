/*
 * Keeps one of its Buttons selected: choosing a button deselects the previous one and highlights
 * the new one. SelectButton picks one from code the same way a click does.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectionButtonHandler : MonoBehaviour
{
	public List<SelectionButton> Buttons = new List<SelectionButton>();

	public SelectionButton CurrentButtonSelected { get; set; }

	public void SelectButton(int index)
	{
		ButtonSelected(index);
	}

	public virtual void ButtonSelected(int ButtonIndex)
	{
		if (CurrentButtonSelected != null)
		{
			CurrentButtonSelected.DeselectButton();
		}

		CurrentButtonSelected = Buttons[ButtonIndex];
		CurrentButtonSelected.SelectButton();
	}
}
