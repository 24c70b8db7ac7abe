/*
 * Animates the experience label and bar from start up to start+count over about a second. It wraps
 * to the next level each time the value reaches maxValue, showing the level-up object when it
 * does. At level 30 it shows MAXED OUT and a full bar instead.
 */
using UnityEngine;
using System.Collections;

public class ProgressBarCountUp : CountUpLabel
{
	public GameObject LevelUp;
	public UIProgressBar ProgressBar;
	
	public void StartProgressCountUp(int start, int count, int maxValue, int currentLevel)
	{
		if(currentLevel < 30)
			StartCoroutine(CountUpProgress(start, count, maxValue, currentLevel));
		else
		{
			CounterLabel = GetComponent<UILabel>();
			CounterLabel.text = "MAXED OUT!    ";
			ProgressBar.value = 1.0f;
		}
	}
	
	// Counts up Exp Bar
	private IEnumerator CountUpProgress(int start, int count, int maxValue, int currentLevel)
	{
		CounterLabel = GetComponent<UILabel>();
		
		CounterLabel.text = start.ToString() + " / " + maxValue.ToString();
		ProgressBar.value = (float)start / (float)maxValue;
		
		yield return new WaitForSeconds(1);
		
		// Scales the clip volume by the sound setting before playing.
		audio.volume *= Singleton<GlobalData>.Instance.SoundVolume;
		
		audio.Play();

		if(currentLevel < 30)
		{
			int i = 0;
			for(; i < count; ++i)
			{
				// Level-up example: start 90, count 20, maxValue 100. At i=10 the value hits 100,
				// so the level rises, maxValue becomes the next level's EXP, start becomes 0,
				// count becomes 10 and i becomes 0, and the remaining 10 points count up from 0.
				if(start+i >= maxValue)
				{
					currentLevel++;
					maxValue = SkillsStats.CalculateLevelEXP(currentLevel);

					start = 0;
					count -= i;
					i = 0;
					LevelUp.SetActive(true);

					if(currentLevel >= 30)
					{
						CounterLabel.text = "MAXED OUT!    ";
						ProgressBar.value = 1.0f;
						break;
					}
				}
				
				CounterLabel.text = (start+i).ToString() + " / " + maxValue.ToString();
				ProgressBar.value = (float)(start+i) / (float)maxValue;
				// Each step waits 1/count seconds, so a full count takes about one second.
				yield return new WaitForSeconds(1.0f/count);
			}
			
			if(currentLevel < 30)
			{
				CounterLabel.text = (start+i).ToString() + " / " + maxValue.ToString();
				ProgressBar.value = (float)(start+i) / (float)maxValue;
			}
		}
		
		audio.loop = false;
	}
}
