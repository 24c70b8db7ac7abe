/*
 * Fills a percentage while a Player stays inside this trigger: OnTriggerStay2D sets IsCounting,
 * and the next Update adds deltaTime times Speed, clears the flag and refreshes the HUD. With
 * Speed 1, one second of presence reaches 100%, after which the value is clamped to 1 and the
 * object is deactivated.
 */
using UnityEngine;

public class CountUpObjective : Objective
{
	public float CurrentPercent{get;set;}

	public bool IsCounting;
	public float Speed = 1;
	
	
	public virtual void Update()
	{
		if(IsCounting)
		{
			CurrentPercent += Time.deltaTime * Speed;
			
			if(CurrentPercent > 1)
			{
				CurrentPercent = 1;
				gameObject.SetActive(false);
			}
			
			// Cleared on every counted frame, so progress stops as soon as the stay callbacks
			// stop.
			IsCounting = false;
			
			UpdateHUDDisplay();
		}
	}

	public override bool IsObjectiveComplete ()
	{
		return CurrentPercent >= 1;
	}
	
	public override string GetObjectiveHUDText()
	{
		// For example, 0.456 becomes "46%".
		return (CurrentPercent * 100.0f).ToString("0") + "%";
	}
	
	public void OnTriggerStay2D(Collider2D collider)
	{
		Player player = collider.GetComponent<Player>();
		
		if(player != null)
		{
			IsCounting = true;
		}
	}
}
