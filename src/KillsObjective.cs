/*
 * Counts kills toward NeededKills and shows them as "kills / needed".
 */
using UnityEngine;

public class KillsObjective : Objective {

    public EnemyType ZombieType;
    public int NeededKills = 100;

    private int KillsCounter;

    public override bool IsObjectiveComplete() {
        return KillsCounter >= NeededKills;
    }

    public override string GetObjectiveHUDText() {
        return KillsCounter.ToString() + " / " + NeededKills.ToString();
    }

    public void AddKill(EnemyType zombie) {
        // A matching type counts. If ZombieType is one of the three basic zombie types, every
        // enemy type counts; e.g. ZOMBIE_2 also counts a ZOMBIE kill.
        if (zombie == ZombieType || ZombieType == EnemyType.ZOMBIE || ZombieType == EnemyType.ZOMBIE_2 || ZombieType == EnemyType.ZOMBIE_3) {
            KillsCounter++;
            UpdateHUDDisplay();
        }
    }
}
