/*
 * Sets every listed object active or inactive to match NewActiveState when checked, and completes
 * at once.
 */
using UnityEngine;

public class GameObjectActiveObjective : Objective {

    public bool NewActiveState;
    public GameObject[] Objects;

    public override bool IsObjectiveComplete() {
        foreach(GameObject obj in Objects) {
            obj.SetActive(NewActiveState);
        }

        return true;
    }


}
