/*
 * Spawns NumberToSpawn zombies through the special spawner on each check, then completes at once.
 */
using UnityEngine;

public class SpawnSpecialEnemies : Objective {

    public SpecialSpawnManager Spawner;
    public int NumberToSpawn = 10;

    public override bool IsObjectiveComplete() {
        Spawner.SpawnNumberOfZombie(NumberToSpawn);
        return true;
    }

}
