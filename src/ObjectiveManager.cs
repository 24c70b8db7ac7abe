using System.Collections.Generic;
using UnityEngine;

public class ObjectiveManager : MonoSingleton<ObjectiveManager>{

    // List of objectives that need to be completed
    public List<Objective> LevelObjectives = new List<Objective>();
	
    /// <summary>
    /// Get the current objective the players are completing
    /// </summary>
    public Objective CurrentObjective { get; set; }

    public void Start() {
        // Only the server is allowed to run this code to prevent duplicate information being kept between players
        if (Network.isClient) {
            enabled = false;
            return;
        }

        if (Singleton<GlobalData>.Instance.LevelMode == LevelType.SURVIVAL) {
            enabled = false;
            Hud.instance.ShowObjectiveText("SURVIVE!!!");
            Hud.instance.HideObjectiveValueText();
            return;
        }

        if (LevelObjectives.Count > 0) {
            // Setup Current Objective and show it on the HUD.
            CurrentObjective = LevelObjectives[0];
            if (CurrentObjective == null) {
                enabled = false;
                return;
            }

            CurrentObjective.enabled = true;
            CurrentObjective.gameObject.SetActive(true);

            Hud.instance.RegisterObjective(CurrentObjective);
            Hud.instance.ShowObjectiveText(CurrentObjective.ObjectiveText);
            CurrentObjective.UpdateHUDDisplay();

            if (CurrentObjective is ObjectTriggerObjective || 
                CurrentObjective is PlayersTriggerObjectve || 
                CurrentObjective is BossObjective || 
                CurrentObjective.ImageType == ObjectiveImageType.NONE) {
                Hud.instance.HideObjectiveValueText();
            } else {
                Hud.instance.ShowObjectiveValueText();
            }
        }
        
        
    }

    /// <summary>
    /// Check the current objective for completion every frame.
    /// </summary>
	public void Update () {
        // If the level is complete, disable the script and return
        if (LevelObjectives.Count <= 0) {
            if (Network.isServer) {
                PlayerManager.instance.CompleteLevel();
            } else if (!Network.isClient) {
                Hud.instance.CompletedLevel();
            }

            enabled = false;
            return;
        }

        // Check if the current object is complete
        UpdateTimeObjective();
        if (CurrentObjective.IsObjectiveComplete()) {
            // Bypass audio issues
            bool playObjectiveSound = 
                (CurrentObjective is CountUpObjective) || 
                (CurrentObjective is PlayersTriggerObjectve) ||
                (CurrentObjective is BossObjective) || 
                (CurrentObjective is NestedObjectives) ||  
                (CurrentObjective is ObjectTriggerObjective) ||  
                (CurrentObjective is CollectObjective) ||  
                (CurrentObjective is KillsObjective) ||  
                (CurrentObjective is KillRemainingZombiesObjective) || 
                (CurrentObjective is TimeObjective && 
                CurrentObjective.ImageType != ObjectiveImageType.NONE);
            
            if (playObjectiveSound) {
                AudioManager.instance.PlayClip(Hud.instance.ObjectiveSound, 0.05f);
            }

            Hud.instance.UnRegisterObjective(CurrentObjective);

            if (CurrentObjective is PlayersTriggerObjectve) {
                CurrentObjective.gameObject.SetActive(false);
            } else if (CurrentObjective is CountUpObjective) {
                CurrentObjective.gameObject.SetActive(false);
            }

            // Remove the objective
            LevelObjectives.Remove(CurrentObjective);

            Destroy(CurrentObjective);
            // Setup the next level objective
            if (LevelObjectives.Count > 0) {
                CurrentObjective = LevelObjectives[0];
                CurrentObjective.enabled = true;
                CurrentObjective.gameObject.SetActive(true);

                Hud.instance.RegisterObjective(CurrentObjective);
                Hud.instance.ShowObjectiveText(CurrentObjective.ObjectiveText);
                CurrentObjective.UpdateHUDDisplay();

                if (CurrentObjective is ObjectTriggerObjective || 
                    CurrentObjective is PlayersTriggerObjectve || 
                    CurrentObjective is BossObjective || 
                    CurrentObjective.ImageType == ObjectiveImageType.NONE) {
                    Hud.instance.HideObjectiveValueText();
                } else {
                    Hud.instance.ShowObjectiveValueText();
                }
            }
        }
	}

    /// <summary>
    /// Increases the count on the kills manager.
    /// </summary>
    /// <param name="enemyType">The killed enemy's EnemyType.</param>
    public void IncreaseKillsObjective(int enemyType) {
        if(CurrentObjective is KillsObjective) {
            ((KillsObjective)CurrentObjective).AddKill((EnemyType)enemyType);
        }
    }

    /// <summary>
    /// Runs the timer for the objective
    /// </summary>
    public void UpdateTimeObjective() {
        if (CurrentObjective is TimeObjective) {
            ((TimeObjective)CurrentObjective).UpdateTime();
        }
    }

    /// <summary>
    /// Increases the count of an objective to collect.
    /// </summary>
    public void IncreaseCollectObjective() {
        if (CurrentObjective is CollectObjective) {
            ((CollectObjective)CurrentObjective).IncreaseCollectedCount();
        }
    }
}
