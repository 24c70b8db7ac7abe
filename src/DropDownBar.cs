/*
 * Shows a message in an animated drop-down panel. When asked to hide, it plays the hide animation
 * two seconds later.
 */
using UnityEngine;
using System.Collections;

public class DropDownBar : MonoBehaviour
{
	public UILabel Label;

	private Animator Animator;

	public void Awake()
	{
		Animator = GetComponent<Animator>();
	}

	public void ShowText(string text)
	{
		gameObject.SetActive(true);
		Animator.Play("ShowPanel");
		Label.text = text;
	}

	/// <summary>
	/// Hiding only plays the animation; the object stays active until TurnOffPanel is called.
	/// </summary>
	public void HideText()
	{
		StartCoroutine(HidePanel());
	}

	public void TurnOffPanel()
	{
		gameObject.SetActive(false);
	}

	private IEnumerator HidePanel()
	{
		yield return new WaitForSeconds(2);
		Animator.Play("HidePanel");
		
	}
}
