/*
 * Counts collected items toward a target: each IncreaseCollectedCount call refreshes the HUD,
 * which shows text such as "2 / 3", and the objective completes once the count reaches
 * NeededObjectives.
 */
using UnityEngine;

public class CollectObjective : Objective
{
	public int NeededObjectives = 3;
	
	private int CollectedObjectives;
	
	public override bool IsObjectiveComplete ()
	{
		return CollectedObjectives >= NeededObjectives;
	}
	
	public override string GetObjectiveHUDText()
	{
		return CollectedObjectives.ToString() + " / " + NeededObjectives.ToString();
	}
	
	public void IncreaseCollectedCount()
	{
		CollectedObjectives++;

		UpdateHUDDisplay();
	}
}
