/*
 * Each time it is checked, disables every listed component plus the wave and spawn managers if
 * they are set, and always reports completion.
 */
using UnityEngine;

public class DisableComponents : Objective {

    public WaveManager WaveManager;
    public SpawnManager SpawnManager;
    public MonoBehaviour[] Components;

    public override bool IsObjectiveComplete() {
        foreach (MonoBehaviour component in Components) {
            component.enabled = false;
        }

        if (WaveManager != null) {
            WaveManager.enabled = false;
        }

        if (SpawnManager != null) {
            SpawnManager.enabled = false;
        }

        return true;
    }

}
