/*
 * A flamethrower projectile that lives for 1 second and deals damage through an assigned
 * MotolovAttack, forwarding Shooter and the kill metric name to it. Each reset restarts its scale
 * tween from the beginning. Its children are deactivated when it goes to the pool and reactivated
 * on reset.
 */
using UnityEngine;

public class FlamethrowerFlame : Projectile {

	public TweenScale ScaleTweener;
	public MotolovAttack Attack;
	private float RemoveTIme = 1.0f;

	public override Player Shooter {
		
		get { return base.Shooter; }
		
		set {
			
			base.Shooter = value;
			Attack.Attacker = value;
		}
	}
	
	// Assign metric name
	public override string MetricKillsName {
		
		get { return base.MetricKillsName; }
		
		set {
			base.MetricKillsName = value;
			Attack.MetricIncreaseName = value;
		}
	}
	
	public void Awake () {

		// The random Z angle of the attack is set only once, in Awake, so a pooled instance keeps
		// the same angle each time it is reused.
		Attack.transform.rotation = Quaternion.Euler(0.0f, 0.0f, Random.Range (0.0f, 360.0f));
	}

	public void Update () {
		
		RemoveTIme -= Time.deltaTime;
		
		if (RemoveTIme <= 0.0f) 
			ReturnProjectile();
	}
	
	public override void ReturnProjectile () {
		
		RemoveTIme = 1.0f;

		base.ReturnProjectile ();
	}

	public override void OnCollisionEnter2D (Collision2D hit) {}

	[RPC]
	public override void PrepareProjectileForPool () {

		base.PrepareProjectileForPool ();
		
		// Disable trigger
		foreach (Transform child in transform)
			child.gameObject.SetActive(false);
	}
	
	[RPC]
	public override void ResetProjectile (Vector3 position, Quaternion rotation) {
		
		// The tween is rewound and replayed before the base reset, so the flame grows from its
		// starting scale on every shot.
		ScaleTweener.ResetToBeginning();
		ScaleTweener.PlayForward();
		base.ResetProjectile(position, rotation);
		
		// Re-enable trigger
		foreach (Transform child in transform)
			child.gameObject.SetActive(true);
	}
}
