/*
 * Colors the page tabs so that only the current page is highlighted, and passes tab clicks on to
 * `LevelSelect`.
 */
using UnityEngine;

public class LevelPageSelectHandler : MonoBehaviour {

    public Color SelectedColor, UnSelectedColor;
    public LevelSelect LevelSelect;

    LevelPageButton[] Pages;

    public void InitPage(int page)
    {
        // Includes inactive children. `PageSelected` relies on this array, so `InitPage` must run
        // first.
        Pages = GetComponentsInChildren<LevelPageButton>(true);

        foreach(LevelPageButton button in Pages)
        {
            if(button.PageIndex == page)
            {
                button.SetColor(SelectedColor);
            }
            else
            {
                button.SetColor(UnSelectedColor);
            }
        }
    }

    public void PageSelected(int page)
    {
        // `SetPage` leads back to `InitPage` through `LevelSelect.InitPage`, so the tabs are
        // re-fetched before this loop recolors them.
        LevelSelect.SetPage(page);

        foreach(LevelPageButton button in Pages)
        {
            if(button.PageIndex == page)
            {
                button.SetColor(SelectedColor);
            }
            else
            {
                button.SetColor(UnSelectedColor);
            }
        }
    }
}
