/*
 * Groups child objectives into one that completes only when all of them do, and shows "done /
 * total" on the HUD. A change in any child refreshes this display through the event handlers added
 * in Awake and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class NestedObjectives : Objective {

    public List<Objective> Objectives = new List<Objective>();

    /// <summary>
    /// Only children already in the list at Awake get a handler.
    /// </summary>
    public void Awake() {
        foreach(Objective obj in Objectives) {
            obj.OnObjectiveUpdated += UpdateDisplay;
        }
    }

    public void OnDestroy() {
        foreach(Objective obj in Objectives) {
            obj.OnObjectiveUpdated -= UpdateDisplay;
        }
    }

    public void UpdateDisplay(string newText) {
        UpdateHUDDisplay();
    }

    /// <summary>
    /// Stops at the first unfinished child, so later children are not checked yet.
    /// </summary>
    public override bool IsObjectiveComplete() {
        foreach(Objective obj in Objectives) {
            if (!obj.IsObjectiveComplete()) {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Checks every child again; e.g. 2 of 3 done gives "2 / 3".
    /// </summary>
    public override string GetObjectiveHUDText() {
        int count = 0;
        foreach(Objective obj in Objectives) {
            if (obj.IsObjectiveComplete()) {
                count++;
            }
        }
        return count.ToString() + " / " + Objectives.Count.ToString();
    }
}
