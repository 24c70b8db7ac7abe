/*
 * Holds the player's level, experience and three skill levels, stored through PlayerPrefs with 0
 * as the default for missing keys.
 */
using UnityEngine;

public class SkillsStats 
{
    public static int XPLevelIncrement = 50;

    public int Level;

    public int SmartsSkills;

    public int StrengthSkills;

    public int QuicknessSkills;

    public int Exp;


    public void Load()
    {
        Level = PlayerPrefs.GetInt("PlayerLevel", 0);
        SmartsSkills = PlayerPrefs.GetInt("SmartsSkills", 0);
        StrengthSkills = PlayerPrefs.GetInt("StrengthSkills", 0);
        QuicknessSkills = PlayerPrefs.GetInt("QuicknessSkills", 0);
        Exp = PlayerPrefs.GetInt("Exp", 0);
    }
    public void Save()
    {
        PlayerPrefs.SetInt("PlayerLevel",Level);
        PlayerPrefs.SetInt("SmartsSkills", SmartsSkills);
        PlayerPrefs.SetInt("StrengthSkills", StrengthSkills);
        PlayerPrefs.SetInt("QuicknessSkills", QuicknessSkills);
        PlayerPrefs.SetInt("Exp", Exp);
    }
    
    /// <summary>
    /// Skill levels 1 to 4 cost cumulative points 1, 3, 6 and 10; any other value costs 0. Example:
    /// Level 10 with Smarts 2, Strength 1 and Quickness 0 leaves 10 − 3 − 1 − 0 = 6 points.
    /// </summary>
    public int CalculateUnusedSkillPoints()
    {
        return Level 
            - CalcuateSkillPointsUsed(SmartsSkills)
            - CalcuateSkillPointsUsed(StrengthSkills)
            - CalcuateSkillPointsUsed(QuicknessSkills);
    }

    public void ResetSkills()
    {
        SmartsSkills = 0;
        StrengthSkills = 0;
        QuicknessSkills = 0;
    }

    private int CalcuateSkillPointsUsed(int skillLevel)
    {
        switch(skillLevel)
        {
            case 1:
                return 1;
            case 2:
                return 3;
            case 3:
                return 6;
            case 4:
                return 10;
        }
        return 0;
    }

    /// <summary>
    /// XP needed to leave the current level: 50 at level 0, 200 at level 3. The static overload
    /// applies the same formula to any given level.
    /// </summary>
    public int CalculateLevelEXP()
    {
         return 50 + XPLevelIncrement*Level;
    }
    public static int CalculateLevelEXP(int currentLevel)
    {
        return 50 + XPLevelIncrement * currentLevel;
    }
}
