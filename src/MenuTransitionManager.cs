/*
 * Slides one menu in and another out over TransitionTime seconds, with an optional second pair of
 * transforms moving between a parallel set of anchors. StartTransition records the transforms,
 * places the incoming ones at the start anchor for the chosen direction and starts a countdown.
 * Update then interpolates every frame until the countdown reaches zero. At that point it snaps
 * the incoming transforms to the middle anchors and hides the outgoing ones. Only one slide runs
 * at a time, because StartTransition is ignored until CurrentTransition is back at DONE, which
 * ResetTransition forces.
 */
using UnityEngine;

public class MenuTransitionManager : MonoSingleton<MenuTransitionManager>
{
	public Transform InStart;
	public Transform Middle;
	public Transform OutEnd;
	public Transform InStart2;
	public Transform Middle2;
	public Transform OutEnd2;

	public float TransitionTime = .5f;
	private float LerpTime;
	private Transform InTransform;
	private Transform OutTransform;
	private Transform InTransform2;
	private Transform OutTransform2;

	/// <summary>
	/// DONE means idle; any other value is the direction of the running slide and blocks new
	/// StartTransition calls.
	/// </summary>
	private MenuTransitionType CurrentTransition = MenuTransitionType.DONE;

	public void StartTransition(Transform inTransform, Transform outTransform, MenuTransitionType transitionType = MenuTransitionType.FORWARD, Transform inTransform2 = null, Transform outTransform2 = null)
	{
		// Requests made while a slide is running are dropped, not queued; a caller that must win
		// calls ResetTransition first.
		if(CurrentTransition != MenuTransitionType.DONE)
			return;

		InTransform = inTransform;
		OutTransform = outTransform;
		InTransform2 = inTransform2;
		OutTransform2 = outTransform2;
		
		// FORWARD enters from InStart and leaves toward OutEnd; any other type reverses this,
		// entering from OutEnd and leaving toward InStart.
		if(transitionType == MenuTransitionType.FORWARD)
		{
			inTransform.transform.position = InStart.position;
			
			if(InTransform2 != null)
			{
				InTransform2.position = InStart2.position;
				// The parent of the secondary transform is activated, so its container is shown
				// along with it.
				InTransform2.parent.gameObject.SetActive(true);
			}
		}
		else
		{
			inTransform.transform.position = OutEnd.position;
			
			if(InTransform2 != null)
			{
				InTransform2.position = OutEnd2.position;
				InTransform2.parent.gameObject.SetActive(true);
			}
		}
		
		inTransform.gameObject.SetActive(true);
		// LerpTime counts down from TransitionTime to zero and drives the interpolation in Update.
		LerpTime = TransitionTime;
		CurrentTransition = transitionType;

	}

	public void ResetTransition()
	{
		// Only clears the state; transforms stay wherever the interrupted slide left them.
		CurrentTransition = MenuTransitionType.DONE;
	}

	public void Update()
	{
		if(CurrentTransition != MenuTransitionType.DONE)
		{
			LerpTime -= Time.deltaTime;
			
			// On the final frame positions snap exactly, so a large last deltaTime cannot leave a
			// menu short of Middle; the outgoing transforms are hidden and parked at the middle
			// anchors.
			if(LerpTime <= 0)
			{
				CurrentTransition = MenuTransitionType.DONE;
				
				InTransform.position = Middle.position;
				if(InTransform2 != null)
				{
					InTransform2.position = Middle2.position;
				}
				
				OutTransform.gameObject.SetActive(false);
				OutTransform.position = Middle.position;
				
				if(OutTransform2 != null)
				{
					OutTransform2.position = Middle2.position;
					OutTransform2.parent.gameObject.SetActive(false);
				}
			}
			else if(CurrentTransition == MenuTransitionType.FORWARD)
			{
				// Progress from 0 to 1, e.g. TransitionTime 0.5 and LerpTime 0.2 give
				// (0.5-0.2)/0.5 = 0.6 of the way.
				float LerpVal = (TransitionTime - LerpTime) / TransitionTime; 
				
				InTransform.position = Vector3.Lerp(InStart.position, Middle.position, LerpVal);
				OutTransform.position = Vector3.Lerp(Middle.position, OutEnd.position, LerpVal);
				
				if(InTransform2 != null)
				{
					InTransform2.position = Vector3.Lerp(InStart2.position, Middle2.position, LerpVal);
				}
				
				if(OutTransform2 != null)
				{
					OutTransform2.position = Vector3.Lerp(Middle2.position, OutEnd2.position, LerpVal);
				}
			}
			else
			{
				float LerpVal = (TransitionTime - LerpTime) / TransitionTime; 
				
				// Mirror of the forward path: incoming comes from OutEnd and outgoing heads to
				// InStart.
				InTransform.position = Vector3.Lerp(OutEnd.position, Middle.position, LerpVal);
				OutTransform.position = Vector3.Lerp(Middle.position, InStart.position, LerpVal);
				
				if(InTransform2 != null)
				{
					InTransform2.position = Vector3.Lerp(OutEnd2.position, Middle2.position, LerpVal);
				}
				
				if(OutTransform2 != null)
				{
					OutTransform2.position = Vector3.Lerp(Middle2.position, InStart2.position, LerpVal);
				}
			}
		}
	}
}
