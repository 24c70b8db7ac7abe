/*
 * Saves and loads one level's kill, streak and run-time records under PlayerPrefs keys built from
 * a prefix, the level index and a field suffix, so prefix "A" and index 2 give keys such as
 * "A2Kills".
 */
using UnityEngine;

public class LevelStat
{
    public uint Kills;
    public uint BiggestStreak;
    public float LongestRun;
    public float ShortestRun;

    public void SaveLevel(string prefex, int index)
    {
        // The unsigned counters are cast to int because PlayerPrefs stores signed ints.
        PlayerPrefs.SetInt(prefex + index.ToString() + "Kills", (int)Kills);
        PlayerPrefs.SetInt(prefex + index.ToString() + "Streak", (int)BiggestStreak);
        PlayerPrefs.SetFloat(prefex + index.ToString() + "LongestRun", LongestRun);
        PlayerPrefs.SetFloat(prefex + index.ToString() + "ShortestRun", ShortestRun);
    }

    public void LoadLevel(string prefex, int index)
    {
        Kills = (uint)PlayerPrefs.GetInt(prefex + index.ToString() + "Kills");
        BiggestStreak = (uint)PlayerPrefs.GetInt(prefex + index.ToString() + "Streak");
        LongestRun = PlayerPrefs.GetFloat(prefex + index.ToString() + "LongestRun");
        ShortestRun = PlayerPrefs.GetFloat(prefex + index.ToString() + "ShortestRun");
    }
}
