using UnityEngine;

public class DualWeapon : Weapon {
	
	public Weapon Weapon1;
	public Weapon Weapon2;
	public bool Reverse { get; set; }

	public override void Start () {

		// Set players in sub weapons
		Attacker = transform.parent.parent.GetComponent<Player>();
		Weapon1.SetAttacker(Attacker);
		Weapon2.SetAttacker(Attacker);
	}

	public override void ClientFakeAttack (float ping) {
		
		// Fake in the order the server attacks
		if (!Reverse)
			Weapon1.ClientFakeAttack (ping);
		else
			Weapon2.ClientFakeAttack (ping);

		Reverse = !Reverse;
		
		// Decrement both ammo
		if (!Ammo.Infinite)
			Ammo.Subtract(1);
	}

	public override void StartAttack () {

		// Attack in order
		if (!Reverse)
			Weapon1.StartAttack();
		else
			Weapon2.StartAttack();

		Reverse = !Reverse;

		// Decrement both ammo
		if (!Ammo.Infinite)
			Ammo.Subtract(1);
	}
}
