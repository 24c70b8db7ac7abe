/*
 * Base for level objectives. Subclasses decide completion and HUD text, and UpdateHUDDisplay
 * passes that text to any OnObjectiveUpdated subscribers, doing nothing when there are none.
 */
using UnityEngine;

public abstract class Objective : MonoBehaviour {

    public string ObjectiveText = "New Objective";
    public ObjectiveImageType ImageType;

    public delegate void ObjectiveUpdated(string newDisplay);
    public event ObjectiveUpdated OnObjectiveUpdated;

    public abstract bool IsObjectiveComplete();

    public void UpdateHUDDisplay() {
        if (OnObjectiveUpdated != null) {
            OnObjectiveUpdated(GetObjectiveHUDText());
        }
    }

    public virtual string GetObjectiveHUDText() {
        return string.Empty;
    }

}
