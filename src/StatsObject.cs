/*
 * Shows one stat's name and value in two UI labels.
 */
using UnityEngine;

public class StatsObject : MonoBehaviour {
	public UILabel Title;
	public UILabel Value;

	
	/// <summary>
	/// Title, Value and stat must be non-null.
	/// </summary>
	public void Init(StatPair stat){
		Title.text = stat.Name;
		Value.text = stat.Value;
	}
}
