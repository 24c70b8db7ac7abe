/*
 * Spawns NumberToSpawn zombies through Spawner on each check, then completes at once.
 */
using UnityEngine;

public class SpawnEnemies : Objective {

    public SpawnManager Spawner;
    public int NumberToSpawn = 20;

    public override bool IsObjectiveComplete() {
        Spawner.SpawnNumberOfZombie(NumberToSpawn);
        return true;
    }

}
