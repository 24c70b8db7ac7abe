/*
 * Completes the first time any collider with a Player component enters the trigger, and refreshes
 * the HUD. Leaving the trigger never resets it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayersTriggerObjectve : Objective {

    private bool IsCompleted;
    private List<Player> PlayersInTrigger = new List<Player>();

    public override bool IsObjectiveComplete() {
        return IsCompleted;
    }

    public void OnTriggerEnter2D(Collider2D hit) {
        Player player = hit.GetComponent<Player>();
        if (player != null) {
            IsCompleted = true;
            UpdateHUDDisplay();
        }
    }

}
