/*
 * Applies the same unlock rules as SkillsButton.InitButton to a plain array of tiers. A tier is
 * unlocked when currentSkill reaches its Level, and ready when it is first or the tier before it
 * is unlocked. DataList needs at least one entry.
 */
using UnityEngine;

public class SkillsDataList : MonoBehaviour {

    public SkillsData[] DataList;

    public void InitDataList(int currentSkill)
    {
        DataList[0].ReadyToUnlock = true;

        if (currentSkill >= DataList[0].Level)
        {

            DataList[0].Unlocked = true;
        }
        else
        {
 
            DataList[0].Unlocked = false;
        }
        for (int i = 1; i < DataList.Length; ++i)
        {
            if (currentSkill >= DataList[i].Level)
            {
                DataList[i].Unlocked = true;
            }
            else
            {
                DataList[i].Unlocked = false;
            }

            if (DataList[i - 1].Unlocked)
            {
                DataList[i].ReadyToUnlock = true;
            }
            else
            {

                DataList[i].ReadyToUnlock = false;
            }
        }
    }
}
