/*
 * Integer stat kept between 0 and MaxValue, which raises OnVitalChanged with the new value after
 * each Add or Remove.
 */
using UnityEngine;

[System.Serializable]
public class Vital 
{
	// MaxValue is set in the inspector, so 
	// using a public variable is okay here
	public int MaxValue = 10;
	/// <summary>
	/// Starts at 0 until RestoreVitalToFull sets it, and that method sends no event.
	/// </summary>
	public int CurrentValue {get; set;}

	public delegate void VitalChanged(int currentValue);
	public event VitalChanged OnVitalChanged;

	public void RestoreVitalToFull()
	{
		CurrentValue = MaxValue;
	}

	public bool IsEmpty()
	{
		return (CurrentValue <= 0);
	}

	public bool IsFull()
	{
		return (CurrentValue == MaxValue);
	}

	public void Remove(int valueToRemove)
	{
		CurrentValue -= valueToRemove;

		// Clamped at zero, so 3 minus 5 gives 0.
		if (CurrentValue < 0)
			CurrentValue = 0;

		SendVitalChangedEvent();
	}

	public void Add(int valueToAdd)
	{
		CurrentValue += valueToAdd;

		if (CurrentValue > MaxValue)
			CurrentValue = MaxValue;

		SendVitalChangedEvent();
	}

	public void SendVitalChangedEvent()
	{
		if(OnVitalChanged != null)
			OnVitalChanged(CurrentValue);
	}
}
