/*
 * Animates a UILabel counting up from zero, either to a whole number or to a time shown as
 * hh:mm:ss, after a one-second delay.
 */
using UnityEngine;
using System.Collections;

public class CountUpLabel : MonoBehaviour
{
	protected UILabel CounterLabel { get; set; }

	public void Awake()
	{
		CounterLabel = GetComponent<UILabel>();
	}

	public void StartCountUp(int count)
	{
		StartCoroutine(CountUp(count));
	}

	public void StartTimeCountUp(float time)
	{
		StartCoroutine(CountTimeUp(time));
	}

	private IEnumerator CountUp(int count)
	{
		yield return new WaitForSeconds(1);
		int i = 0;
		// Take a count of 300 at 60 fps: 1/300 s is shorter than a frame, so each step adds about
		// 300 × 0.0167 = 5. A count of 0 skips the loop and shows 0.
		while (i < count)
		{
			CounterLabel.text = i.ToString();

			yield return new WaitForSeconds(1f / count);
			// Each wait lasts at least a frame, so a step counts every value that fell in it
			i += Mathf.Max(1, (int)(count * Time.deltaTime));
		}
		CounterLabel.text = count.ToString();

	}

	private IEnumerator CountTimeUp(float time)
	{
		yield return new WaitForSeconds(1);
		float i = 0;
		while (i < time)
		{
			CounterLabel.text = TurnToTime(i);
			yield return new WaitForSeconds(1f / time);
			i += Mathf.Max(1f, time * Time.deltaTime);
		}
		CounterLabel.text = TurnToTime(time);

	}

	/// <summary>
	/// 3725 seconds gives 1 hour, 2 minutes and 5 seconds, shown as 01:02:05. The "00:" format pads
	/// a value to two digits and appends the colon.
	/// </summary>
	public string TurnToTime(float toTime)
	{
		int hours = (int)Mathf.Floor(toTime / (60 * 60));
		int minutes = (int)Mathf.Floor((toTime - (hours * 60 * 60)) / 60);
		int seconds = ((int)(toTime) - ((minutes * 60) + (hours * 60 * 60))) % 60;

		string hourString = hours.ToString("00:");
		string minuteString = minutes.ToString("00:");
		string secondString = seconds.ToString("00");

		return hourString + minuteString + secondString;
	}

}
