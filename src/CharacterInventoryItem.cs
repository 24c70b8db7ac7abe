/*
 * Tracks the stack count of one inventory item and tells listeners whenever the count changes.
 * Add, AddPickUpQuanity and Subtract all go through the CurrentQuanity setter, so each of them
 * raises OnQuanitityChanged with the new total.
 */
using UnityEngine;

[System.Serializable]
public class CharacterInventoryItem
{
    public delegate void QuanitityChanged(int newQuanitity);
    public event QuanitityChanged OnQuanitityChanged;

    public bool Infinite = false;
	private int _CurrentQuanity;
	public int CurrentQuanity
	{
        get { return _CurrentQuanity; }
        set { _CurrentQuanity = value; SendQuanityChangedEvent(); }
	}

	public int PickUpQuanity = 5;

    public void Add(int amount)
    {
        CurrentQuanity += amount;
    }

    public void AddPickUpQuanity()
    {
        CurrentQuanity += PickUpQuanity;
    }

    public void Subtract(int amount)
    {
        CurrentQuanity -= amount;
    }

    public bool HasItem()
    {
        // Only a count above zero counts as having the item, and the Infinite flag is not checked
        // here.
        return CurrentQuanity > 0;
    }

    public void SendQuanityChangedEvent()
    {
        if (OnQuanitityChanged != null)
        {
            OnQuanitityChanged(CurrentQuanity);
        }
    }
}
