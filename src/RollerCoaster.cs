/*
 * On Awake, collects every child cart and gives each the shared array of track points.
 */
using UnityEngine;

public class RollerCoaster : MonoBehaviour 
{
	public Transform[] MovePoints;

	RollerCoasterCart[] Carts;
	
	
	public void Awake()
	{
		Carts = GetComponentsInChildren<RollerCoasterCart>();
		
		foreach (RollerCoasterCart cart in Carts)
		{
			cart.MovePoints = MovePoints;
		}
	}
}
