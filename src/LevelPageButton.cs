/*
 * A page tab that reports its `PageIndex` to the page handler and lets the handler recolor it.
 */
using UnityEngine;

public class LevelPageButton : MonoBehaviour {

    public LevelPageSelectHandler Pages;
    public int PageIndex;

    public void OnButtonClicked()
    {
        Pages.PageSelected(PageIndex);
    }

    public void SetColor(Color newColor)
    {
        // Requires a `UIButton` on the same object.
        GetComponent<UIButton>().defaultColor = newColor;
    }
}
