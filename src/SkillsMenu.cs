/*
 * Builds the three skill trees when the menu wakes and rebuilds them after a reset. Each tree
 * pairs a SkillsDataList with the SkillsButton children of a parent object. The buttons are
 * chained in order and judged against the player's level in that skill from GlobalData.
 */
using UnityEngine;

public class SkillsMenu : BackMenu 
{
    public SkillsDataList SmartsSkills;
    public SkillsDataList StrengthSkills;
    public SkillsDataList QuicknessSkills;

    public GameObject SmartsButtons;
    public GameObject StrengthButtons;
    public GameObject QuicknessButtons;


 

    public SkillsButton CurrentButton
    {
        get;
        set;
    }


    public void Awake()
    {

        SkillsStats playerSkills = Singleton<GlobalData>.Instance.Skills;
        InitButtons(SmartsButtons, SmartsSkills, playerSkills.SmartsSkills);
        InitButtons(StrengthButtons, StrengthSkills, playerSkills.StrengthSkills);
        InitButtons(QuicknessButtons, QuicknessSkills, playerSkills.QuicknessSkills);
    }

    public void InitButtons(GameObject buttonsParent, SkillsDataList dataList, int skillLevel)
    {

        // Buttons are paired with data entries by index, in hierarchy order. The parent needs at
        // least as many buttons as DataList has entries; extra buttons are left untouched.
        SkillsButton[] buttons = buttonsParent.GetComponentsInChildren<SkillsButton>();
        SkillsButton previousButton = null;
        for (int i = 0; i < dataList.DataList.Length; ++i)
        {
            buttons[i].InitButton(dataList.DataList[i], previousButton, skillLevel);
            previousButton = buttons[i];
        }
    }

    public void ResetSkills()
    {
        Singleton<GlobalData>.Instance.Skills.ResetSkills();
      
        SkillsStats playerSkills = Singleton<GlobalData>.Instance.Skills;
        InitButtons(SmartsButtons, SmartsSkills, playerSkills.SmartsSkills);
        InitButtons(StrengthButtons, StrengthSkills, playerSkills.StrengthSkills);
        InitButtons(QuicknessButtons, QuicknessSkills, playerSkills.QuicknessSkills);
        Singleton<GlobalData>.Instance.SaveStatsData();
    }
}
