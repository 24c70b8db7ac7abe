/*
 * Sets each listed behaviour's enabled flag to NewEnableState when checked, and completes at once.
 */
using UnityEngine;

public class MonoBehavourEnableObjective : Objective {

    public bool NewEnableState;
    public MonoBehaviour[] Behaviours;

    public override bool IsObjectiveComplete() {
        foreach(MonoBehaviour behaviour in Behaviours) {
            behaviour.enabled = NewEnableState;
        }

        return true;
    }

}
