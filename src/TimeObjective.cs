/*
 * Counts down from NeededTime seconds. The count moves only when UpdateTime is called, and the
 * objective completes at zero or below.
 */
using UnityEngine;

public class TimeObjective : Objective {

    public float NeededTime = 180;
    private float TimeCounter;

    public void Start() {
        TimeCounter = NeededTime;
    }

    public override bool IsObjectiveComplete() {
        return (TimeCounter <= 0);
    }

    public override string GetObjectiveHUDText() {
        // The clamp makes a negative overshoot show as 00:00.
        return TurnToTime(Mathf.Max(TimeCounter, 0));
    }

    public void UpdateTime() {
        TimeCounter -= Time.deltaTime;
        UpdateHUDDisplay();
    }

    public string TurnToTime(float toTime) {
        
        
        // E.g. 125.7 s gives 2 minutes and (125 − 120) % 60 = 5 seconds, shown as "02:05".
        int minutes = (int)Mathf.Floor(toTime / 60);
        int seconds = ((int)toTime - (minutes * 60)) % 60;
        string outMin = minutes.ToString("00:");
        string outSec = seconds.ToString("00");
        return outMin + outSec;
    }

    
}
