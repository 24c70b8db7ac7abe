/*
 * Holds the ordered array of levels. It copies saved stats and unlock state onto the levels, and
 * chains each level to the next in array order.
 */
using UnityEngine;

public class LevelDataList : MonoBehaviour {

    public LevelData [] LevelData;

    public LevelData GetLevelData(int index)
    {
        return LevelData[index];
    }

    /// <summary>
    /// Linear search returning the first level with that exact name, or null when none matches.
    /// </summary>
    public LevelData GetLevelDataByName(string name)
    {
        for(int i = 0; i < LevelData.Length; i++)
        {
            if(LevelData[i].LevelName == name)
            {
                return LevelData[i];
            }
        }

        return null;
    }

    /// <summary>
    /// The level at index i is unlocked when i ≤ `unlockedLevel`; for example, 2 unlocks indices 0,
    /// 1 and 2. The loop follows `levelStats.Length`, so `LevelData` needs at least that many
    /// entries.
    /// </summary>
    public void InitUnlockedLevels(int unlockedLevel, LevelStat[] levelStats)
    {
        for(int i = 0; i < levelStats.Length; i++)
        {
            if(i > unlockedLevel)
            {
                LevelData[i].Unlocked = false;
            }
            else
            {
                LevelData[i].Unlocked = true;
            }

            LevelData[i].BiggestStreak = levelStats[i].BiggestStreak;
            LevelData[i].ZombieKills = levelStats[i].Kills;

            LevelData[i].LongestStreak = levelStats[i].LongestRun;
            LevelData[i].ShortestStreak = levelStats[i].ShortestRun;
                
            // The last entry covered by the stats gets no `NextLevel` assigned here.
            if(i + 1 < levelStats.Length)
            {
                LevelData[i].NextLevel = LevelData[i+ 1];
            }
        }
    }
}
