/*
 * Completes when the enemy pool reports no active enemies; each check also pushes the remaining
 * count to the HUD.
 */
using UnityEngine;

public class KillRemainingZombiesObjective : Objective {

    public override bool IsObjectiveComplete() {
        UpdateHUDDisplay();
        return (MonoSingleton<EnemyPoolManager>.instance.ActiveEnemies <= 0);
    }

    public override string GetObjectiveHUDText() {
        return MonoSingleton<EnemyPoolManager>.instance.ActiveEnemies.ToString();
    }



}
