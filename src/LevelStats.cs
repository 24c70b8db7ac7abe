/*
 * Keeps one LevelStat record per level, plus an unlocked-level value, all in PlayerPrefs under one
 * prefix. Load builds one record for each index below the given count and appends it to Levels.
 * Save writes each record back at its list position, so list positions must match key indices.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelStats
{
    public int LevelsUnlocked;
    public List<LevelStat> Levels = new List<LevelStat>();
    public string LevelsPrefex = string.Empty;

    public LevelStats(string prefex)
    {
        LevelsPrefex = prefex;
    }

    public void Load(int levelCount)
    {
        for (int i = 0; i < levelCount; ++i)
        {
            LevelStat level = new LevelStat();
            level.LoadLevel(LevelsPrefex, i);
            Levels.Add(level);
        }

        LevelsUnlocked = PlayerPrefs.GetInt(LevelsPrefex + "LevelsUnlocked");
    }

    public void Save()
    {
        for (int i = 0; i < Levels.Count; ++i)
        {
            Levels[i].SaveLevel(LevelsPrefex, i);
        }

        PlayerPrefs.SetInt(LevelsPrefex + "LevelsUnlocked", LevelsUnlocked);
    }

    public LevelStat GetLevelStat(int index)
    {
        // An index past the end returns null instead of throwing.
        if (index >= Levels.Count)
            return null;

        return Levels[index];
    }

    public void UnlockLevel(int index)
    {
        // Stores the given index as it is, so the value can go down as well as up.
        LevelsUnlocked = index;
    }

    public float GetLongestRun()
    {
        float longest = 0;

        for(int i = 0; i < Levels.Count; ++i)
        {
            if(Levels[i].LongestRun > longest)
            {
                longest = Levels[i].LongestRun;
            }
        }

        return longest;
    }

    public float GetShortestRun()
    {
        // Starting at float.MaxValue means an empty list returns float.MaxValue, while
        // GetLongestRun returns 0 for an empty list.
        float shortest = float.MaxValue;

        for(int i = 0; i < Levels.Count; ++i)
        {
            if(Levels[i].ShortestRun < shortest)
            {
                shortest = Levels[i].ShortestRun;
            }
        }

        return shortest;
    }
}
