/*
 * Lays a group's buttons out in a row, left to right in the order they were added, and sizes the
 * background to fit them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonGroup : MonoBehaviour
{
	public UISprite Background;
	public float ButtonSpacing = 110.0f;
	public float BorderSize = 5.0f;
	
	List<SelectionButton> Buttons = new List<SelectionButton>();
	
	/// <summary>
	/// Returns 2 * BorderSize + buttons * ButtonSpacing whatever the offset. With BorderSize 5,
	/// spacing 110, offset 0 and two buttons, the buttons sit at 60 and 170 and the width is 280 +
	/// 5 - 55 - 0 = 230.
	/// </summary>
	public float InitGroup(float offset)
	{
		float width = BorderSize + offset + ButtonSpacing * 0.5f;
		
		for(int i = 0; i < Buttons.Count; ++i)
        {
            Buttons[i].transform.localPosition = new Vector3(width, Buttons[i].transform.localPosition.y, Buttons[i].transform.localPosition.z);
            width += ButtonSpacing;
        }
						
        // This must run before the width formula, which subtracts this x to take the offset back
        // out.
        gameObject.transform.localPosition = new Vector3(offset, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
		
		width = width + BorderSize - ButtonSpacing * 0.5f - gameObject.transform.localPosition.x;
		
		Background.transform.localScale = new Vector3(width, Background.transform.localScale.y, Background.transform.localScale.z);
		
		return width;
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}

    public void Show()
    {
        gameObject.SetActive(true);
    }
	
	public bool HasButtons()
	{
		return Buttons.Count > 0;
	}
	
	public void AddButton(SelectionButton btn)
	{
		Buttons.Add(btn);
	}
	
	public void ClearButtons()
	{
		Buttons.Clear();
	}
}
