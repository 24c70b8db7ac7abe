/*
 * Builds the statistics screen from the player's saved counters when the screen starts. Start
 * reads each counter from the player's metric domain and turns it into label/value pairs. It hands
 * each batch to CreateGroup, which spawns one StatsGroup panel under StartPoint. Each panel sits
 * lower than the last by a running offset, which grows by the height of the panel just placed, so
 * panels stack in the order they are built. One StatPair list is reused for every panel and
 * emptied after each one.
 */
using UnityEngine;
using System.Collections.Generic;
using Gartelor.Metrics;

public class StatsScreen : MonoBehaviour {

    /// <summary>
    /// Panel template; its YOffset is also the row height used when working out where the next
    /// panel goes.
    /// </summary>
    public StatsGroup StatGroupPrefab;

    /// <summary>
    /// Parent and anchor for every panel; the first panel sits at its origin and later ones move
    /// down from it in its local space.
    /// </summary>
    public Transform StartPoint;

    /// <summary>
    /// Extra gap, in local units, added below each panel on top of the height of its rows.
    /// </summary>
    public float GroupOffset = 10;
    
    /// <summary>
    /// Spawns one panel for a batch of stats and moves it down by offset in StartPoint's local
    /// space. It returns the panel so the caller can read its row spacing.
    /// </summary>
    private StatsGroup CreateGroup(string name, List<StatPair> stats, Vector3 offset)
    {
        StatsGroup nextGroup = Instantiate(StatGroupPrefab, StartPoint.position, Quaternion.identity) as StatsGroup;
        // Rows are built while the panel still sits at StartPoint.position, so they are placed
        // relative to that spot. They then move with the panel when it is shifted.
        nextGroup.InitStatGroup(name, stats);

        // Assigning Transform.parent keeps the world scale, which rewrites localScale to make up
        // for StartPoint's scale. Saving it here and restoring it below makes the panel take on
        // the parent's scale instead.
        Vector3 objectScale = nextGroup.transform.localScale;

        nextGroup.transform.parent = StartPoint;
        
        // Subtracting a positive Y offset moves the panel down, below the panels placed before it.
        nextGroup.transform.localPosition -= offset;
        nextGroup.transform.localScale = objectScale;

        return nextGroup;
    }

    public void Start()
	{
        // Both values come from the same singleton; data supplies the level records and myStats
        // supplies the counters.
        GlobalData data = Singleton<GlobalData>.Instance;
        MetricDomain myStats = Singleton<GlobalData>.Instance.PlayerStats.MetricStats;

        // Zero for the first panel, so it lands exactly on StartPoint.
        Vector3 offset = Vector3.zero;

        List<StatPair> statSet = new List<StatPair>();
        // GetMetricValue never fails on an unknown name: it creates the counter at 0, so a counter
        // that was never recorded shows as 0.
        statSet.Add(new StatPair("Zombies Kills:", myStats.GetMetricValue("kills").ToString()));
        statSet.Add(new StatPair("Deaths:", myStats.GetMetricValue("deaths").ToString()));
        // The overall total is the sum of the three destroyed counters, which the Objects
        // Destroyed panel below also lists one by one.
        statSet.Add(new StatPair("Objects Destroyed:", (myStats.GetMetricValue("objects_destroyed") + myStats.GetMetricValue("barrels_destroyed") + myStats.GetMetricValue("windows_destroyed")).ToString()));
        statSet.Add(new StatPair("Pick Ups Collected:", myStats.GetMetricValue("collectibles").ToString()));
        // The longest run is a float count of seconds, shown as hh:mm:ss through TurnToTime.
        statSet.Add(new StatPair("Longest Run:", TurnToTime(data.Levels.GetLongestRun())));
        StatsGroup newGroup = CreateGroup("Overall", statSet, offset);
        // The next panel's offset is the gap plus one row height per stat. With the defaults of 10
        // and 10 and five rows, the next panel starts 60 units lower.
        offset = new Vector3(0, GroupOffset + statSet.Count * newGroup.YOffset, 0);
        // Clear must come after the offset update, because that update reads statSet.Count.
        statSet.Clear();

        statSet.Add(new StatPair("Regular:", myStats.GetMetricValue("regular_zombie_kills").ToString()));
        statSet.Add(new StatPair("Sprinter:", myStats.GetMetricValue("sprinter_zombie_kills").ToString()));
        statSet.Add(new StatPair("Bomber:", myStats.GetMetricValue("bomber_zombie_kills").ToString()));
        statSet.Add(new StatPair("Beefcake:", myStats.GetMetricValue("beefcake_zombie_kills").ToString()));
        statSet.Add(new StatPair("Player:", myStats.GetMetricValue("player_zombie_kills").ToString()));
        newGroup = CreateGroup("Zombie Kills Breakdown", statSet, offset);
        // From here on the offset accumulates; after the second five-row panel it reaches 120 with
        // the defaults.
        offset += new Vector3(0, GroupOffset + statSet.Count * newGroup.YOffset, 0);
        statSet.Clear();

        statSet.Add(new StatPair("Obstacles:", myStats.GetMetricValue("objects_destroyed").ToString()));
        statSet.Add(new StatPair("Barrels:", myStats.GetMetricValue("barrels_destroyed").ToString()));
        statSet.Add(new StatPair("Windows:", myStats.GetMetricValue("windows_destroyed").ToString()));
        newGroup = CreateGroup("Objects Destroyed", statSet, offset);
        offset += new Vector3(0, GroupOffset + statSet.Count * newGroup.YOffset, 0);
        statSet.Clear();

        statSet.Add(new StatPair("Scrap:", myStats.GetMetricValue("scrap_collected").ToString()));
        statSet.Add(new StatPair("Ammo Boxes:", myStats.GetMetricValue("ammo_boxes_collected").ToString()));
        statSet.Add(new StatPair("Supply Boxes:", myStats.GetMetricValue("supply_boxes_collected").ToString()));
        statSet.Add(new StatPair("Health Packs:", myStats.GetMetricValue("health_packs_collected").ToString()));
        statSet.Add(new StatPair("Objectives:", myStats.GetMetricValue("objectives_collected").ToString()));
        statSet.Add(new StatPair("Crossbow Bolts:", myStats.GetMetricValue("crossbow_bolts_collected").ToString()));
        newGroup = CreateGroup("Pick Ups Collected", statSet, offset);
        offset += new Vector3(0, GroupOffset + statSet.Count * newGroup.YOffset, 0);
        statSet.Clear();

        statSet.Add(new StatPair("Ranged:", myStats.GetMetricValue("ranged_kills").ToString()));
        statSet.Add(new StatPair("Melee:", myStats.GetMetricValue("melee_kills").ToString()));
        statSet.Add(new StatPair("Fire:", myStats.GetMetricValue("fire_kills").ToString()));
        newGroup = CreateGroup("Kills Type Breakdown", statSet, offset);
        offset += new Vector3(0, GroupOffset + statSet.Count * newGroup.YOffset, 0);
        statSet.Clear();

        statSet.Add(new StatPair("Softball Bat:", myStats.GetMetricValue("softball_bat_kills").ToString()));
        statSet.Add(new StatPair("Ninja Stars:", myStats.GetMetricValue("ninja_stars_kills").ToString()));
        statSet.Add(new StatPair("Danger Sticks:", myStats.GetMetricValue("danger_sticks_kills").ToString()));
        statSet.Add(new StatPair("Pointy Knives:", myStats.GetMetricValue("pointy_knives_kills").ToString()));
        statSet.Add(new StatPair("Pickhead Axe:", myStats.GetMetricValue("pick_head_axe_kills").ToString()));
        statSet.Add(new StatPair("Samurai Sword:", myStats.GetMetricValue("samurai_sword_kills").ToString()));
        statSet.Add(new StatPair("Zomretta 9mm:", myStats.GetMetricValue("zomretta_9mm_kills").ToString()));
        statSet.Add(new StatPair("Lupara:", myStats.GetMetricValue("lupara_kills").ToString()));
        statSet.Add(new StatPair("DD Crossbow:", myStats.GetMetricValue("dd_crossbow_kills").ToString()));
        statSet.Add(new StatPair("Sheriff's Revlover:", myStats.GetMetricValue("sheriff_revolver_kills").ToString()));
        statSet.Add(new StatPair("Dual Zomretta:", myStats.GetMetricValue("dual_zomretta_9mm_kills").ToString()));
        statSet.Add(new StatPair("Longshot Rifle:", myStats.GetMetricValue("longshot_rifle_kills").ToString()));
        statSet.Add(new StatPair("Taipan 919:", myStats.GetMetricValue("taipan_919_kills").ToString()));
        statSet.Add(new StatPair("Scrappington Assult:", myStats.GetMetricValue("scrappington_assult_kills").ToString()));
        statSet.Add(new StatPair("Chainsaw:", myStats.GetMetricValue("chainsaw_kills").ToString()));
        statSet.Add(new StatPair("Sniper R50:", myStats.GetMetricValue("sniper_r50_kills").ToString()));
        statSet.Add(new StatPair("Scrappington Pump:", myStats.GetMetricValue("scrappington_pump_kills").ToString()));
        statSet.Add(new StatPair("Cacus:", myStats.GetMetricValue("cacus_kills").ToString()));
        statSet.Add(new StatPair("Zomtech 86:", myStats.GetMetricValue("zomtech_86_kills").ToString()));
        statSet.Add(new StatPair("Boomzooka:", myStats.GetMetricValue("boomzooka_kills").ToString()));
        statSet.Add(new StatPair("Z28 Widow:", myStats.GetMetricValue("z28_widow_kills").ToString()));
        statSet.Add(new StatPair("Machine Pistol:", myStats.GetMetricValue("machine_pistol_kills").ToString()));
        statSet.Add(new StatPair("Blunderbuss:", myStats.GetMetricValue("blunderbuss_kills").ToString()));
        statSet.Add(new StatPair("Scrap & Boom GL:", myStats.GetMetricValue("scrap_boom_kills").ToString()));
        statSet.Add(new StatPair("Grenades:", myStats.GetMetricValue("grenade_kills").ToString()));
        statSet.Add(new StatPair("Landmines:", myStats.GetMetricValue("landmine_kills").ToString()));
        statSet.Add(new StatPair("Molotov:", myStats.GetMetricValue("molotov_kills").ToString()));
        statSet.Add(new StatPair("Claymore:", myStats.GetMetricValue("claymore_kills").ToString()));
        statSet.Add(new StatPair("Sentry Gun:", myStats.GetMetricValue("sentry_kills").ToString()));
        newGroup = CreateGroup("Weapon Kills Breakdown", statSet, offset);
        offset += new Vector3(0, GroupOffset + statSet.Count * newGroup.YOffset, 0);
        statSet.Clear();

        statSet.Add(new StatPair("Booze Drunk:", myStats.GetMetricValue("booze_used").ToString()));
        statSet.Add(new StatPair("Energy Drinks Drank:", myStats.GetMetricValue("energy_drinks_used").ToString()));
        statSet.Add(new StatPair("Health Kits Used:", myStats.GetMetricValue("health_kits_used").ToString()));
        newGroup = CreateGroup("Items Used", statSet, offset);
        offset += new Vector3(0, GroupOffset + statSet.Count * newGroup.YOffset, 0);
        statSet.Clear();

        statSet.Add(new StatPair("Brains Eaten:", myStats.GetMetricValue("brains_eaten").ToString()));
        statSet.Add(new StatPair("Deaths As Zombie:", myStats.GetMetricValue("zombie_deaths").ToString()));
        statSet.Add(new StatPair("Scrap Stolen:", myStats.GetMetricValue("scrap_stolen").ToString()));
        newGroup = CreateGroup("Player Zombie", statSet, offset);
        offset += new Vector3(0, GroupOffset + statSet.Count * newGroup.YOffset, 0);
        statSet.Clear();
    }

    /// <summary>
    /// Converts a count of seconds to hh:mm:ss. For 3725.7: hours = 1, minutes = floor(125.7 / 60)
    /// = 2, seconds = 3725 - 3720 = 5, giving 01:02:05.
    /// </summary>
    public string TurnToTime(float toTime)
    {
      int hours = (int) Mathf.Floor(toTime / 3600);
      int minutes = (int) Mathf.Floor( (toTime - (hours * 3600)) / 60);
      // The int cast drops the fraction of a second before the whole hours and minutes are taken
      // away.
      int seconds = (int)toTime - (minutes * 60 + hours * 3600);
      seconds = seconds % 60;

      // In a custom numeric format the colon is copied literally, so each part is padded to two
      // digits with its separator; hours above 99 print more digits.
      string hourPad = hours.ToString("00:");
      string minutesPad = minutes.ToString("00:");
      string secondsPad = seconds.ToString("00");

      return (hourPad + minutesPad + secondsPad);
    }

}


/// <summary>
/// Holds one row of a stats panel: the label text and its already formatted value.
/// </summary>
public struct StatPair
{
    public string Name;
    public string Value;

    public StatPair(string name, string value)
    {
        Name = name;
        Value = value;
    }
}
