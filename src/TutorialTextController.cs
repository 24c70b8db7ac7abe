/*
 * Shows tutorial strings one at a time by chaining coroutines. It waits TutorialDelay, sets the
 * text and fades the panel in, holds for TutorialDisplay, fades out, advances the index and
 * repeats. After the last string the object deactivates.
 */
using UnityEngine;
using System.Collections;

public class TutorialTextController : MonoBehaviour 
{
	public UILabel TextLabel;

	public float TutorialDelay = 2.0f;
	public float TutorialDisplay = 3.0f;
	public float TutorialFade = 1.0f;
	public string[] TutorialText;

	private int TutorialTextIndex = 0;

	UIPanel Panel;

	public void Start()
	{
		Panel = GetComponent<UIPanel>();
		StartCoroutine (WaitToShow ());
	}

	public IEnumerator FadeIn()
	{
		float time = 0.0f;
		while(time < TutorialFade)
		{
			yield return null;
			time += Time.deltaTime;
			// Alpha rises with elapsed time, so 0.5 s into a 1 s fade gives 0.5; the assignment
			// after the loop snaps it to exactly 1.
			Panel.alpha = time / TutorialFade;
		}
		
		Panel.alpha = 1.0f;
		StartCoroutine(Display ());
	}

	public IEnumerator FadeOut()
	{
		float time = 0.0f;
		while(time < TutorialFade)
		{
			yield return null;
			time += Time.deltaTime;
			Panel.alpha = 1.0f - time / TutorialFade;
		}
		
		Panel.alpha = 0.0f;
		TutorialTextIndex ++;
		StartCoroutine(WaitToShow ());
	}

	public IEnumerator Display()
	{
		yield return new WaitForSeconds(TutorialDisplay);
		StartCoroutine(FadeOut ());
	}

	public IEnumerator WaitToShow()
	{		
		yield return new WaitForSeconds(TutorialDelay);

		if(TutorialTextIndex < TutorialText.Length)
		{
			TextLabel.text = TutorialText[TutorialTextIndex];
			StartCoroutine(FadeIn ());
		}
		else
		{
			// Deactivating the object also stops its running coroutines.
			this.gameObject.SetActive(false);
		}
	}
}
