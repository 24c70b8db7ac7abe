/*
 * Level button that shows its level's number, or a lock sprite when the level is locked, and keeps
 * the `LevelData` it stands for.
 */
using UnityEngine;

public class LevelSelectButton : SelectionButton {

    public static LevelInfoPanel InfoPanel;

    public UILabel LevelName;
    public UI2DSprite LockedSprite;

    public LevelData ButtonData {get; set;}

    bool Init;
     
    public override void AssignStartColor()
    {
        // Only the first call reaches the base implementation; later calls, made whenever a page
        // is rebuilt, do nothing.
        if(!Init)
        {
            base.AssignStartColor();
        }

        Init = true;
    }

    public void InitButton(LevelData data, int index, int page)
    {
        ButtonData = data;

        // Shows a 1-based number across pages; for example, index 0 on page 1 shows "13".
        LevelName.text = (index + page * 12 + 1).ToString();

        if(data.Unlocked)
        {
            LevelName.gameObject.SetActive(true);
            LockedSprite.gameObject.SetActive(false);
        }
        else
        {
            LevelName.gameObject.SetActive(false);
            LockedSprite.gameObject.SetActive(true);
        }
    }
}
