/*
 * Drives one node in a chain of buttons for a single skill tree. SkillsData holds a tier's display
 * text, required Level and unlock flags. InitButton links the button to its predecessor, marks the
 * tier ready when it is first or its predecessor is unlocked, and marks it unlocked when the
 * player's skill level reaches the tier's Level. ReInitButton re-runs this from one button to the
 * end of the chain.
 */
using UnityEngine;

[System.Serializable]
public class SkillsData
{
    public string Name;
    public string Description;
    public string Flavor;
    public int Level;
    public Sprite Image;
    public bool ReadyToUnlock;
    public bool Unlocked;
}

public class SkillsButton : MonoBehaviour
{
    public SkillsInfoPanel InfoPanel;
    public UILabel Name;
    public UILabel Level;
    public SpriteRenderer Image;

    /// <summary>
    /// SkillsData is a class, so this is the same object as the matching SkillsDataList entry, and
    /// flags set here change that entry too.
    /// </summary>
    public SkillsData Data
    {
        get;
        set;
    }

    public SkillsButton PreviousButton
    {
        get;
        set;
    }

    public SkillsButton NextButton
    {
        get;
        set;
    }

    public Color StartColor;
    public Color SelectColor = Color.red;
    public Color OwndedColor = Color.blue;

    private UIButton Button;

    public void Awake()
    {
        Button = GetComponent<UIButton>();
    }
 
    public void SelectButton()
    {
        Button.defaultColor = SelectColor;
    }

    public void DeselectButton()
    {

        // Restores the colour matching ownership when another button takes the selection.
        if (!Data.Unlocked)
        {
   
            Button.defaultColor = StartColor;
        }
        else
        {
            Button.defaultColor = OwndedColor;
       
        }

    }


    public void InitButton(SkillsData data, SkillsButton previousButton, int currentSkillLevel)
    {
        // InitButton may run from SkillsMenu.Awake before this button's own Awake, so the UIButton
        // is fetched here if still missing.
        if (Button == null)
        {
            Button = GetComponent<UIButton>();
        }
        Data = data;
        Name.text = data.Name;
        Level.text = data.Level.ToString();
        Image.sprite = data.Image;
     
        

        if (previousButton != null)
        {
            previousButton.NextButton = this;
            PreviousButton = previousButton;
            if (previousButton.Data.Unlocked)
            {

                Data.ReadyToUnlock = true;
            }
            else
            {

                Data.ReadyToUnlock = false;
            }
        }
        else
        {
            Data.ReadyToUnlock = true;
        }

        if (currentSkillLevel >= Data.Level)
        {
          
            Data.Unlocked = true;
            Image.color = Color.white;
            Button.defaultColor = OwndedColor;
        }
        else
        {
           
            Data.Unlocked = false;
            Image.color = Color.black;
            Button.defaultColor = StartColor;
        }

       
    }


    /// <summary>
    /// Recurses forward through NextButton, so a change to one tier updates the ready and unlocked
    /// state of every later tier.
    /// </summary>
    public void ReInitButton(int currentSkillLevel)
    {
        InitButton(Data, PreviousButton, currentSkillLevel);
        if (NextButton != null)
        {
            NextButton.ReInitButton(currentSkillLevel);
        }
    }
    /// <summary>
    /// The index 0, 1 or 2 tells SkillsInfoPanel.OnBuyPressed whether to set Smarts, Strength or
    /// Quickness.
    /// </summary>
    public void OnSmartsSkillButtonPressed()
    {
        InfoPanel.InitPanel(this, 0);
    }

    public void OnStrengthSkillButtonPressed()
    {
        InfoPanel.InitPanel(this, 1);
    }

    public void OnQuicknessSkillButtonPressed()
    {
        InfoPanel.InitPanel(this, 2);
    }

    public void ResetButtonColor()
    {
        Button.defaultColor = StartColor;
    }

}
