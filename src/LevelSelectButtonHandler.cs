/*
 * Fills the level buttons for one page and reacts to a selection. The selected level is pushed
 * into the info panel and into `GlobalData` as both an absolute index and its data.
 */
using UnityEngine;

public class LevelSelectButtonHandler : SelectionButtonHandler {
   
   public LevelInfoPanel InfoPanel;

   public LevelData CurrentData  {get; set;}


   public UIGrid SelectGrid;

   public int Page;

   public void InitButtons(LevelData [] levelData, int page)
   {
        Page = page;
        int i = 0;

        // `Buttons` must hold at least as many entries as the page has levels; surplus buttons are
        // hidden afterwards.
        for(; i < levelData.Length; i++)
        {
            Buttons[i].gameObject.SetActive(true);

            if(Buttons[i] is LevelSelectButton)
            {
                ((LevelSelectButton)Buttons[i]).InitButton(levelData[i], i, page);
            }
        }

        for(; i < Buttons.Count;i++)
        {
            Buttons[i].gameObject.SetActive(false);
        }

        // The grid is laid out again after visibility changes.
        SelectGrid.Reposition();

        // Start colors are assigned for the visible buttons, from last to first.
        for(i = levelData.Length - 1; i >= 0; i--)
        {
            Buttons[i].AssignStartColor();
        }
   }

    public void OnEnable()
    {
        SelectGrid.Reposition();
    }

    public override void ButtonSelected (int ButtonIndex)
    {
        base.ButtonSelected (ButtonIndex);

        // If the selected button is not a level button, the previous `CurrentData` is kept.
        if(CurrentButtonSelected is LevelSelectButton)
        {
            CurrentData = ((LevelSelectButton)CurrentButtonSelected).ButtonData;
        }
        
        InfoPanel.InitPanel(CurrentData);

        // Absolute level index; for example, button 3 on page 1 gives 15.
        Singleton<GlobalData>.Instance.SelectedLevel = ButtonIndex + Page * 12;
        Singleton<GlobalData>.Instance.SelectedLevelData = CurrentData;
    }
}
