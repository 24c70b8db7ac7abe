/*
 * Shows the end-of-run results and records the run. InitRetryScreen must be called first: it adds
 * the run's metrics to the shared GlobalData singleton, reports Google Play achievements, awards
 * XP and applies level-ups, then branches to survival or campaign bookkeeping and saves. It also
 * fills the kill, scrap, time, XP and survival properties that OnEnable later passes to the
 * count-up widgets, so the screen animates from the pre-run values to the post-run values. The
 * button handlers then load the next level, reload the current scene or return to the main menu.
 */
using UnityEngine;
using Gartelor.Metrics;
using System;

public class RetryScreen : MonoBehaviour {

    public UILabel SuccessStatusLabel;
    public UILabel MessageText;
    public CountUpLabel KillsText;
    public CountUpLabel TimeText;
    public CountUpLabel ScrapCollectedText;
    public ProgressBarCountUp XPCounter;
    public UIButton RetryButton;
    public UIButton NextLevelButton;
    public GameObject Joysticks;
    public InAppAd BannerAd;
    public GameObject LevelLoader;
    public GameObject BloodSprite;
    public GameObject SurivialProgressBar;
    public GameObject CampaginText;
    public SurvivalCountUpBar SurvivalCountUp;
    public int Kills
    {
        get;
        set;
    }

    public int ScrapCollected
    {
        get;
        set;
    }
    public int XPEarned
    {
        get;
        set;
    }
    public float TimeAlive
    {
        get;
        set;
    }

    public int CurrentXP
    {
        get;
        set;
    }

    public int MaxXP
    {
        get;
        set;
    }

    public int SurvivalStart
    {
        get;
        set;
    }
    public int SurvivalCount
    {
        get;
        set;
    }

    public int SurvivalMax
    {
        get;
        set;
    }
    /// <summary>
    /// Every count-up reads properties that InitRetryScreen set, so that call has to come before
    /// the object is enabled. The XP bar also gets InitedLevel, the level before this run's XP was
    /// added. The survival bar only runs in survival mode.
    /// </summary>
    public void OnEnable()
    {
        Joysticks.SetActive(false);
        KillsText.StartCountUp(Kills);
        ScrapCollectedText.StartCountUp(ScrapCollected);

        XPCounter.StartProgressCountUp(CurrentXP, XPEarned, MaxXP, InitedLevel);

        TimeText.StartTimeCountUp(TimeAlive);

        if (Singleton<GlobalData>.Instance.LevelMode == LevelType.SURVIVAL)
        {
            SurvivalCountUp.StartProgressCountUp(SurvivalStart, SurvivalCount, SurvivalMax);
        }
    }

    /// <summary>
    /// Retry is hidden while acting as a network client or server. UpdateCampaginScore likewise
    /// only changes Retry and Next when no session is active.
    /// </summary>
    public void Awake()
    {
        if (Network.isClient || Network.isServer)
        {
            RetryButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Moves one step along the SelectedLevelData.NextLevel chain and keeps SelectedLevel,
    /// CurrentLevel and the loaded scene in step with it. The Next button is only shown by
    /// UpdateCampaginScore when NextLevel is not null.
    /// </summary>
    public void OnNextLevelClicked()
    {
        Singleton<GlobalData>.Instance.SelectedLevelData = Singleton<GlobalData>.Instance.SelectedLevelData.NextLevel;
        Singleton<GlobalData>.Instance.SelectedLevel++;
        Singleton<GlobalData>.Instance.CurrentLevel = Singleton<GlobalData>.Instance.SelectedLevelData.LevelName;
        Application.LoadLevel(Singleton<GlobalData>.Instance.SelectedLevelData.LevelName);
       
    }

    public void OnRetryButtonClicked()
    {
        // Reloads the current scene by index, so the same level restarts with the same selection.
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Same hand-off as QuitConfirmMenu.OnQuit: name the main menu in CurrentLevel, hide this
    /// screen, then activate the level loader object.
    /// </summary>
    public void OnMainMenuButtonClicked()
    {
        Singleton<GlobalData>.Instance.CurrentLevel = "Main Menu";
        gameObject.SetActive(false);
        LevelLoader.SetActive(true);
    }

    /// <summary>
    /// Player level recorded before this run's XP is applied, passed to the XP count-up in
    /// OnEnable.
    /// </summary>
    private int InitedLevel;
    /// <summary>
    /// playerMetrics holds this run's counters and is added to the lifetime totals. alive selects
    /// the win or loss presentation and, in campaign mode, decides whether the level counts as
    /// beaten.
    /// </summary>
    public void InitRetryScreen(MetricDomain playerMetrics, float timeAlive, bool alive)
    {
        GlobalData global = Singleton<GlobalData>.Instance;
        if (!alive)
        {
            // Only a loss counts as a death and shows the blood overlay.
            playerMetrics.IncrementMetric("deaths");
            BloodSprite.SetActive(true);
        }
        else
        {
            SuccessStatusLabel.text = "Mission Complete!!!";
            
        }
        

        global.PlayerStats.MetricStats.AddDomainMetricValues(playerMetrics);

        // Incremental achievements receive this run's counts. The threshold achievements below are
        // judged on this single run, not on lifetime totals.
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            Singletone<GooglePlayManager>.instance.incrementAchievement("achievement_10k_dead", Convert.ToInt32(playerMetrics.GetMetricValue("kills")));
            Singletone<GooglePlayManager>.instance.incrementAchievement("achievement_scrap_collector", Convert.ToInt32(playerMetrics.GetMetricValue("scrap_collected")));
            Singletone<GooglePlayManager>.instance.incrementAchievement("achievement_hoodlum", Convert.ToInt32(playerMetrics.GetMetricValue("windows_destroyed")));
            Singletone<GooglePlayManager>.instance.incrementAchievement("achievement_barrel_buster", Convert.ToInt32(playerMetrics.GetMetricValue("barrels_destroyed")));
            Singletone<GooglePlayManager>.instance.incrementAchievement("achievement_picker_uper", Convert.ToInt32(playerMetrics.GetMetricValue("collectibles")));

            if (playerMetrics.GetMetricValue("melee_kills") >= 250)
            {
                Singletone<GooglePlayManager>.instance.reportAchievement("achievement_melee_marathon");
            }

            if (playerMetrics.GetMetricValue("fire_kills") >= 250)
            {
                Singletone<GooglePlayManager>.instance.reportAchievement("achievement_scorching_run");
            }

            if (playerMetrics.GetMetricValue("ranged_kills") >= 500)
            {
                Singletone<GooglePlayManager>.instance.reportAchievement("achievement_run_gun");
            }

            if (playerMetrics.GetMetricValue("kills") >= 1000)
            {
                Singletone<GooglePlayManager>.instance.reportAchievement("achievement_1k");
            }

            if (timeAlive >= 600)
            {
                Singletone<GooglePlayManager>.instance.reportAchievement("achievement_5k");
            }
        }

        // XP weights: each kill gives 1, each sprinter kill adds 1, beefcake 4, bomber 2 and boos
        // 250. For example, 100 kills, 10 sprinter, 5 beefcake, 3 bomber and 1 boos give 100 + 10
        // + 20 + 6 + 250 = 386 XP.
        SkillsStats skillStats = global.Skills;
        //Update XP
        XPEarned = Convert.ToInt32(playerMetrics.GetMetricValue("kills") + playerMetrics.GetMetricValue("sprinter_zombie_kills") + playerMetrics.GetMetricValue("beefcake_zombie_kills") * 4 + playerMetrics.GetMetricValue("bomber_zombie_kills") * 2 + playerMetrics.GetMetricValue("boos_zombie_kills") * 250);
        Kills = Convert.ToInt32(playerMetrics.GetMetricValue("kills"));
        ScrapCollected = Convert.ToInt32(playerMetrics.GetMetricValue("scrap_collected"));
        TimeAlive = timeAlive;

        // The bar's maximum and start value are read before XPEarned is added below, so the
        // count-up starts from the pre-run progress.
        MaxXP = skillStats.CalculateLevelEXP();
        CurrentXP = skillStats.Exp;
        Stats gameStats = global.PlayerStats;
        // Adds this run's scrap to the stored total, saturating at uint.MaxValue when the sum
        // would exceed it.
        if (global.CurrentScrap + playerMetrics.GetMetricValue("scrap_collected") > uint.MaxValue)
        {
            global.CurrentScrap = uint.MaxValue;
        }
        else
        {
            global.CurrentScrap += (uint)playerMetrics.GetMetricValue("scrap_collected");
        }

      
        

        // Keeps the best single-run kill count.
        if (playerMetrics.GetMetricValue("kills") > gameStats.MostZombiesKilledOnRun)
        {
            gameStats.MostZombiesKilledOnRun = (uint)playerMetrics.GetMetricValue("kills");
        }

        // Adds the XP, then levels up while Exp covers the current level's cost (50 + 50 × Level),
        // carrying the remainder. Example: Level 2 with Exp 100 plus 386 earned gives 486; 486 −
        // 150 = 336 at level 3; 336 − 200 = 136 at level 4; stop, since 136 < 250. At level 30 the
        // loop breaks and Exp keeps growing.
        InitedLevel = skillStats.Level;
        skillStats.Exp += XPEarned;
        while (skillStats.Exp >= skillStats.CalculateLevelEXP())
        {
            if (skillStats.Level >= 30)
            {
                break;
            }

            skillStats.Exp -= skillStats.CalculateLevelEXP();
            skillStats.Level++;
        }

        if (skillStats.Level >= 30 && GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            Singletone<GooglePlayManager>.instance.reportAchievement("achievement_maxed_out");
        }
        // Survival and campaign keep separate per-level stats and unlock lists. Each branch also
        // switches which progress display is visible.
        if (global.LevelMode == LevelType.SURVIVAL)
        {
            UpdateSurvivalStats(playerMetrics, timeAlive);
        }
        else
        {
            UpdateCampaginScore(playerMetrics, timeAlive, alive);
        }


     

        // Saves once all shared data above has been updated.
        global.SaveStatsData();
    }

    /// <summary>
    /// Survival progress is cumulative: kills from every run on the level add up toward NeededKills
    /// for unlocking the next level.
    /// </summary>
    public void UpdateSurvivalStats(MetricDomain playerMetrics, float timeAlive)
    {
        SurivialProgressBar.SetActive(true);
        CampaginText.SetActive(false);

        GlobalData global = Singleton<GlobalData>.Instance;
        LevelStat levelStats = global.Levels.GetLevelStat(global.SelectedLevel);
        SurvivalCount = (int)playerMetrics.GetMetricValue("kills");
        SurvivalMax = global.SelectedLevelData.UnlockData.NeededKills;

        // SurvivalStart is read before this run's kills are added, so the bar counts up from the
        // old total. With no stat record for the level it starts at 0, and no stats, leaderboard
        // scores or unlock are recorded.
        SurvivalStart = levelStats != null ? (int)levelStats.Kills : 0;
        if (levelStats != null)
        {
            levelStats.Kills = levelStats.Kills + (uint)playerMetrics.GetMetricValue("kills");

            if (playerMetrics.GetMetricValue("kills") > levelStats.BiggestStreak)
            {
                levelStats.BiggestStreak = (uint)playerMetrics.GetMetricValue("kills");
            }


            if (timeAlive > levelStats.LongestRun)
            {
                levelStats.LongestRun = timeAlive;
            }


            // A ShortestRun of 0 is treated as no run recorded yet, so the first run always sets
            // it.
            if (timeAlive < levelStats.ShortestRun || levelStats.ShortestRun == 0)
            {
                levelStats.ShortestRun = timeAlive;
            }

            if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
            {
               
                int kills = Convert.ToInt32(playerMetrics.GetMetricValue("kills"));
                // This run's kills go to both the shared best-run board and the selected level's
                // own board.
                Singletone<GooglePlayManager>.instance.submitScore("leaderboard_best_run", kills);
                Singletone<GooglePlayManager>.instance.submitScore(global.SelectedLevelData.LeaderBoard, kills);
            }
        }

        LevelData levelData = global.SelectedLevelData;
        if (levelData != null)
        {
            if (levelStats != null && levelStats.Kills >= levelData.UnlockData.NeededKills)
            {
                // The call is skipped when the next level is already unlocked. For example, with
                // LevelsUnlocked 5 and SelectedLevel 3, nothing changes.
                if (global.Levels.LevelsUnlocked < global.SelectedLevel + 1)
                {
                    global.Levels.UnlockLevel(global.SelectedLevel + 1);
                }


                // Reported on each run that meets the kill goal on SelectedLevel 11 or higher.
                if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED && global.SelectedLevel >= 11)
                {
                    Singletone<GooglePlayManager>.instance.reportAchievement("achievement_zombie_survivor");
                }
            }
        }
    }
    /// <summary>
    /// Campaign kills always accumulate. Streak and run-time records only count runs the player
    /// survived, and only a win unlocks the next level, shows WinText and may offer Next Level.
    /// </summary>
    public void UpdateCampaginScore(MetricDomain playerMetrics, float timeAlive, bool alive)
    {
        SurivialProgressBar.SetActive(false);
        CampaginText.SetActive(true);


        GlobalData global = Singleton<GlobalData>.Instance;
        LevelStat levelStats = global.CampaginLevels.GetLevelStat(global.SelectedLevel);
        if (levelStats != null)
        {
            levelStats.Kills = levelStats.Kills + (uint)playerMetrics.GetMetricValue("kills");
            if (alive)
            {
                if (playerMetrics.GetMetricValue("kills") > levelStats.BiggestStreak)
                {
                    levelStats.BiggestStreak = (uint)playerMetrics.GetMetricValue("kills");
                }


                if (timeAlive > levelStats.LongestRun)
                {
                    levelStats.LongestRun = timeAlive;
                }


                if (timeAlive < levelStats.ShortestRun || levelStats.ShortestRun == 0)
                {
                    levelStats.ShortestRun = timeAlive;
                }
            }


        }

        LevelData levelData = global.SelectedLevelData;

        if (alive)
        {
            if (levelData != null)
            {
                if (global.CampaginLevels.LevelsUnlocked < global.SelectedLevel + 1)
                {
                    global.CampaginLevels.UnlockLevel(global.SelectedLevel + 1);

                    // Reported when the level just beaten is "Dead End" and this win newly unlocks
                    // the level after it.
                    if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED && levelData.LevelName == "Dead End")
                    {

                        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
                        {
                            Singletone<GooglePlayManager>.instance.reportAchievement("achievement_all_good_things");
                        }
                    }
                }
            }

            MessageText.text = levelData.WinText;
            // Offline, a win replaces Retry with Next Level when a following level exists. In a
            // network session both buttons are left as they are.
            if (!Network.isClient && !Network.isServer)
            {
                RetryButton.gameObject.SetActive(false);
                if (global.SelectedLevelData.NextLevel != null)
                {
                    NextLevelButton.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            MessageText.text = levelData.LoseText;
        }
    }


    /// <summary>
    /// Formats seconds as hh:mm:ss; the ':' in "00:" is copied literally. Example: 3725.5 gives
    /// hours 1, minutes floor(125.5 / 60) = 2, seconds (3725 − 3720) % 60 = 5, so "01:02:05".
    /// </summary>
    public string TurnToTime(float toTime)
    {
        var hours = (int)Mathf.Floor(toTime / 3600.0f);
        var minutes = (int)Mathf.Floor((toTime - (hours * 3600)) / 60.0f);
        var seconds = ((int)toTime - ((minutes * 60) + (hours * 3600))) % 60;

        var hoursString = hours.ToString("00:");
        var minutesString = minutes.ToString("00:");
        var secondsString = seconds.ToString("00");

        return hoursString + minutesString + secondsString;
    }
}
