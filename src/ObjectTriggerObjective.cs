/*
 * Counts as complete only while ObjectToTest is inside this trigger. When the object leaves, the
 * flag is cleared, so completion can be lost before the next check.
 */
using UnityEngine;

public class ObjectTriggerObjective : Objective {

    public GameObject ObjectToTest;
    private bool IsObjectInTrigger;



    public override bool IsObjectiveComplete() {
        return IsObjectInTrigger;
    }

    public void OnTriggerEnter2D(Collider2D hit) {
        Debug.Log(hit.gameObject);
        if (hit.gameObject == ObjectToTest) {
            IsObjectInTrigger = true;
        }
    }

    public void OnTriggerExit2D(Collider2D hit) {
        if (hit.gameObject == ObjectToTest) {
            IsObjectInTrigger = false;
        }
    }
}
