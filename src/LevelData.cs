/*
 * Serializable level description and per-level progress. `NextLevel` and the stat fields are
 * filled at runtime by `LevelDataList.InitUnlockedLevels`.
 */
using UnityEngine;
using System;

[System.Serializable]
public class LevelUnlockData
{

    /// <summary>
    /// Kill count shown as the progress target in `LevelInfoPanel`.
    /// </summary>
    public int NeededKills;
}

[System.Serializable]
public class LevelData
{
    public string LevelName, LevelDescription, LeaderBoard;

    public uint ZombieKills;
    public uint BiggestStreak;

    /// <summary>
    /// Run times in seconds, formatted by `LevelInfoPanel.TurnToTime`.
    /// </summary>
    public float ShortestStreak;
    public float LongestStreak;

    public bool Unlocked;

    public LevelUnlockData UnlockData;
    public LevelData NextLevel;

    [Multiline]
    public string WinText;
    [Multiline]
    public string LoseText;
}
