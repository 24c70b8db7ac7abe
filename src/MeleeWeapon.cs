/*
 * A swinging melee weapon. StartAttack enables the attack collider and sweeps the hinge from
 * RotationRange above to RotationRange below the weapon's current world Z angle over SwingSpeed
 * seconds. When the swing ends, Update restores the hinge and disables the collider.
 * ClientFakeAttack plays the same swing without enabling the collider.
 */
using UnityEngine;

public class MeleeWeapon : Weapon {

	public GameObject	Hinge;
	public MeleeAttack	AttackCollider;
	public bool			Swinging		= false;

	public AudioClip	SwingClip;
	
	public float		EndRotation		{ get; set; }
	public float		StartRotation	{ get; set; }
	
	public float		SwingSpeed		= 0.4f;
	public float		RotationRange	= 45.0f;

	private float		SwingCounter	= 0.0f;
	private float InitialRotation;

	public override void Start () {
		
		// Captured once, so both the end of a swing and OnDisable restore this same local angle.
		InitialRotation = Hinge.transform.localRotation.eulerAngles.z;
		base.Start();

		SetAttacker(Attacker);
	}

	public override void SetAttacker (Player attacker) {

		base.SetAttacker(attacker);

		// Assign attacker to the swing attacker
		AttackCollider.Attacker = attacker;

		// A StrengthSkills of 3 or more adds one collider damage. Every call to SetAttacker adds
		// another point, and Start makes one such call.
		if (attacker.StrengthSkills >= 3)
			AttackCollider.Damage ++;
	}

	public override void StartAttack () {

		Swinging			= true;
		AttackCollider.collider2D.enabled	= true;
		SwingCounter		= 0.0f;
		StartRotation		= transform.rotation.eulerAngles.z + RotationRange;
		EndRotation			= transform.rotation.eulerAngles.z - RotationRange;
		
		// Play SFX
		MonoSingleton<AudioManager>.instance.PlayClip(SwingClip, 0.1f);
	}

	public override void ClientFakeAttack (float ping) {
		
		Swinging			= true;
		SwingCounter		= 0.0f;
		StartRotation		= transform.rotation.eulerAngles.z + RotationRange;
		EndRotation			= transform.rotation.eulerAngles.z - RotationRange;
		
		// Play SFX
		MonoSingleton<AudioManager>.instance.PlayClip(SwingClip, 0.1f);
	}

	public virtual void Update () {

		// Do swing logic
		if (Swinging) {
			
			SwingCounter += Time.deltaTime;
			// With the weapon at 90° and a range of 45, the swing runs from 135° to 45°. On the
			// last frame Lerp clamps, holding 45° before the reset below.
			Hinge.transform.rotation = Quaternion.Euler(0.0f, 0.0f, Mathf.Lerp(StartRotation, EndRotation, SwingCounter / SwingSpeed));
			
			if (SwingCounter >= SwingSpeed) {
				
				Swinging			= false;
				Hinge.transform.localRotation		= Quaternion.Euler(0.0f, 0.0f, InitialRotation);
				AttackCollider.collider2D.enabled	= false;
				SwingCounter		= 0.0f;
			}
		}
	}

	public virtual void OnDisable () {

		AttackCollider.collider2D.enabled			= false;
		Hinge.transform.localRotation	= Quaternion.Euler(0.0f, 0.0f, InitialRotation);
	}
}
