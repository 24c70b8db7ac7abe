/*
 * Completes once the assigned boss zombie finishes its death explosions and sets IsReallyDead.
 */
using UnityEngine;

public class BossObjective : Objective {

    public BossZombie Zombie;

    public override bool IsObjectiveComplete() {
        return Zombie.IsReallyDead;
    }

	
}
