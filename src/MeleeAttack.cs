using UnityEngine;

public class MeleeAttack : MonoBehaviour, IDamageDealer {
	
	public string WeaponKillMetric;

	public Player Attacker { get; set; }
	public Vector3 StartPosition { get; set; }
	
	public Transform Transform { get { return transform; } }
	public DamageType AttackType { get { return DamageType.MELEE_DAMAGE; } }
	public int AttackDamage { get { return Damage; } }
	
	/*Melee Stats*/
	public byte Damage = 1;
	public float KnockbackForce = 1.0f;

	public void RegisterKill (DestructibleObject destroyedObject) {
		
		// Record kills
		if (Attacker != null) {
			
			if (destroyedObject is Zombie) {
				
				Attacker.IncreaseScore((int)((Zombie) destroyedObject).EnemyType);
				Attacker.IncrementMetrics(WeaponKillMetric, "melee_kills");
				
			} else if (destroyedObject is PlayerZombie) {
				
				Attacker.IncreaseScore((int)EnemyType.ZOMBIE);
				Attacker.IncrementMetrics(WeaponKillMetric, "melee_kills");
			}
			
			// Log kills
			Attacker.IncrementMetric(destroyedObject.DestroyedMetricName);
		}
	}

	// Use this for initialization
	public virtual void Start () {
	
		// Record current angle
		StartPosition = transform.localPosition;
	}
	
	// Update is called once per frame
	public void Update () {
	
		transform.localPosition = StartPosition;
	}

	public void OnTriggerEnter2D (Collider2D other) {

		// LOCAL ONLY
		if (Network.isClient)
			return;

		// Check if we have an object
		DestructibleObject damagedObject = other.gameObject.GetComponent<DestructibleObject>();
		
		if (damagedObject != null) {
			
			// Do effects if it is a zombie, otherwise just do damage
			if (damagedObject is Zombie)
				((Zombie)damagedObject).StunZombie((damagedObject.transform.position - Attacker.transform.position).normalized * KnockbackForce);

			// Do damage
			damagedObject.DoDamage(this, AttackDamage);
		}
	}
}
