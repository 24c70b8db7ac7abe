/*
 * Shows progress toward a survival goal as current / max text and a bar. It counts up from start
 * over about a second and unlocks when the count reaches the maximum.
 */
using UnityEngine;
using System.Collections;

public class SurvivalCountUpBar : CountUpLabel
{
    public GameObject Lock;
    public Animator LockAnimator;
    public UIProgressBar ProgressBar;

    public void StartProgressCountUp(int start, int count, int maxValue)
    {
        // A goal already reached skips the count and the unlock animation: the lock is hidden at
        // once and the bar is shown full.
        if (start >= maxValue)
        {
            Lock.SetActive(false);
            CounterLabel = GetComponent<UILabel>();
            CounterLabel.text = "Completed";
            ProgressBar.value = 1;
        }
        else
            StartCoroutine(CountUpProgress(start, count, maxValue));
    }

    IEnumerator CountUpProgress(int start, int count, int maxValue)
    {
        CounterLabel = GetComponent<UILabel>();

        CounterLabel.text = start.ToString() + " / " + maxValue.ToString();
        ProgressBar.value = (float)start / (float)maxValue;

        yield return new WaitForSeconds(1.0f);

        // Steps run from start to start + count inclusive, each waiting 1/count seconds.
        // Completion fires when a step reaches maxValue: start 8, count 5, max 10 shows 8, 9, then
        // 10 unlocks, plays the sound and stops.
        for (int i = 0; i <= count; ++i)
        {
            if (start + i >= maxValue)
            {
                LockAnimator.enabled = true;
                CounterLabel.text = "Completed";
                ProgressBar.value = 1;
                MonoSingleton<AudioManager>.instance.PlayClip(MonoSingleton<Hud>.instance.ObjectiveSound, 0.05f);

                break;
            }
                

            CounterLabel.text = (start + i).ToString() + " / " + maxValue.ToString();
            ProgressBar.value = (float)(start + i) / (float)maxValue;

            yield return new WaitForSeconds(1.0f / (float)count);
        }
    }
}
