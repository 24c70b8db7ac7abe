/*
 * Progress advances only on frames where IsCounting is set, and the flag is cleared each time, so
 * it must be set again every frame. While the objective is incomplete the valve turns with
 * progress; once complete the lights switch.
 */
using UnityEngine;

public class ValveObjective : CountUpObjective {

    public ValvleLightController Lights;

    public override void Update() {
        if (IsCounting) {
            CurrentPercent += Time.deltaTime * Speed;
            // Caps progress at 1; e.g. 0.98 plus a step of 0.05 ends at 1.
            if (CurrentPercent > 1) {
                CurrentPercent = 1;
            } 

            IsCounting = false;            
            UpdateHUDDisplay();

            if (IsObjectiveComplete()) {
                Lights.SwitchValveLights();
                UpdateHUDDisplay();
            } else {
                // Turns from 0 to 360 degrees, so half progress gives 180.
                transform.rotation = Quaternion.Euler(Vector3.Lerp(Vector3.zero, new Vector3(0, 0, 360), CurrentPercent));
            }
        }
    }

}
