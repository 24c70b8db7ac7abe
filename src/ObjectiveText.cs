/*
 * Shows objective text with an alpha and a scale animation. ShowText resets both tweens to their
 * start before playing, so a new message restarts the animation even while it is playing.
 */
using UnityEngine;

public class ObjectiveText : MonoBehaviour
{
	private UILabel Label;
	private TweenAlpha AlphaTween;
	private TweenScale ScaleTween;

	public void Awake()
	{
		Label = GetComponent<UILabel>();
		AlphaTween = GetComponent<TweenAlpha>();
		ScaleTween = GetComponent<TweenScale>();
	}

	public void ShowText(string text)
	{
		Label.text = text;
		
		AlphaTween.enabled = true;
		AlphaTween.ResetToBeginning();
		AlphaTween.PlayForward();
		
		ScaleTween.enabled = true;
		ScaleTween.ResetToBeginning();
		ScaleTween.PlayForward();
	}
}
