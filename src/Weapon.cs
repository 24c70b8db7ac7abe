/*
 * Base for weapons. Start looks for the owning Player two levels up for a held weapon, or three
 * levels up for one carried on the back, and leaves Attacker unset if neither has one.
 */
using UnityEngine;

public abstract class Weapon : MonoBehaviour
{
	public CharacterInventoryItem Ammo;
	public Player Attacker { get; set; }
	public float WeaponDelay;
	public float UIScale = 0.75f;

	public virtual void Start()
	{
		// The null checks let a weapon that has fewer than two parents skip the lookup without
		// throwing.
		if (transform.parent != null && transform.parent.parent != null)
		{
			Player attacker = transform.parent.parent.GetComponent<Player>();

			// Player's Weapon
			if(attacker != null)
			{
				Attacker = attacker;
			}
			else if (transform.parent.parent.parent != null)
			{
				// Weapon on the back of the character
				Player onBack = transform.parent.parent.parent.GetComponent<Player>();
				if(onBack != null)
				{
					Attacker = onBack;
				}
			}
		}
	}

	public abstract void StartAttack();
	public virtual void ClientFakeAttack(float ping) { }

	public virtual void SetAttacker(Player attacker)
	{
		Attacker = attacker; 
	}
}
