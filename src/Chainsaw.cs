/*
 * A melee weapon that stays live only briefly after each attack call. StartAttack enables the
 * collider and animator, ClientFakeAttack enables only the animator, and both reset a 0.16 s
 * countdown. Update runs that countdown down; at zero it disables the collider, animator and idle
 * sound and snaps back to the start position. While the countdown is live, Update slides the blade
 * between its start and a PushBack offset. Outside clients, a trigger contact damages the object
 * and turns the collider off, and RegisterKill adds score and metrics to Attacker.
 */
using UnityEngine;
using System.Collections;

public class Chainsaw : Weapon, IDamageDealer {
	
	public Animator CahinsawAnimator { get; set; }
	public Transform Transform { get { return transform; } }

	private Vector3 LocalStartPoint;
	private Vector3 LocalEndPoint;
	protected float MoveCount;
	private bool MoveForward;
	public AudioSource AudioIdleSource;
	public AudioSource AudioRevSource;
	public bool SFXPlaying = false;

	public byte Damage						= 2;
	private float DeactiveCounter			= 0.16f;
	private bool SubtractAmmo				= true;
	public float ShootMoveSpeed				= 0.1f;
	public float PushBack					= 0.025f;
	public float SFXVolume					= 0.01f;
	public float SFXTime					= 0.1f;
	public float HitSFXVolume				= 0.02f;

	public DamageType AttackType			{ get { return DamageType.MELEE_DAMAGE; } }
	public int AttackDamage					{ get { return Damage; } }

	public override void Start () {

		base.Start();

		// Assign start and end points
		LocalStartPoint = this.transform.localPosition;
		LocalEndPoint	= this.transform.localPosition + -Vector3.right * PushBack;
		MoveCount		= 0.0f;
	}

	public void RegisterKill (DestructibleObject destroyedObject) {

		// Record kills
		if (Attacker != null) {

			if (destroyedObject is Zombie) {

				// The score added is the zombie's EnemyType enum value cast to int.
				Attacker.IncreaseScore((int)((Zombie) destroyedObject).EnemyType);
				Attacker.IncrementMetrics("chainsaw_kills", "melee_kills");

			} else if (destroyedObject is PlayerZombie) {

				Attacker.IncreaseScore((int)EnemyType.ZOMBIE);
				Attacker.IncrementMetrics("chainsaw_kills", "melee_kills");
			}

			// Log kills
			Attacker.IncrementMetric(destroyedObject.DestroyedMetricName);
		}
	}
	
	public void Awake () {

		CahinsawAnimator = GetComponent<Animator>();
	}
	
	public override void StartAttack () {

		// Enable colliders and animators
		collider2D.enabled		= true;
		CahinsawAnimator.enabled = true;

		// Deactivate
		DeactiveCounter			= 0.16f;

		// SubtractAmmo stays false for 0.25 s after each deduction, so repeated attack calls
		// within that window take only one ammo.
		if (SubtractAmmo)
			StartCoroutine(RemoveAmmo());

		// Activate sound
		if (AudioIdleSource != null && !AudioIdleSource.isPlaying)
			AudioIdleSource.Play();
	}

	public override void ClientFakeAttack (float ping) {
		
		// Enable colliders and animators
		CahinsawAnimator.enabled = true;
		
		// Deactivate
		DeactiveCounter			= 0.16f;
		
		if (SubtractAmmo)
			StartCoroutine(RemoveAmmo());
	}

	public void Update () {

		// Set volume on audio source
		if (AudioIdleSource != null)
			AudioIdleSource.volume = SFXVolume * Singleton<GlobalData>.Instance.SoundVolume;

		// Set volume on source hit
		if (AudioRevSource != null)
			AudioRevSource.volume = HitSFXVolume * Singleton<GlobalData>.Instance.SoundVolume;

		// De-activate
		DeactiveCounter -= Time.deltaTime;

		// The counter keeps falling every frame while idle, going further below zero, until the
		// next attack resets it to 0.16.
		if (DeactiveCounter <= 0.0f) {

			CahinsawAnimator.enabled = false;
			collider2D.enabled		= false;
			if (AudioIdleSource != null)
				AudioIdleSource.Stop();
			transform.localPosition = LocalStartPoint;
			MoveForward				= true;
		}

		// Push forward, animate
		else if (MoveForward) {
			
			MoveCount += Time.deltaTime;
			
			if (MoveCount >= ShootMoveSpeed) {

				// MoveCount is clamped to ShootMoveSpeed here, so the return leg starts exactly
				// from the end point.
				MoveCount = ShootMoveSpeed;
				MoveForward = false;
			}
			
			transform.localPosition = Vector3.Lerp(LocalStartPoint, LocalEndPoint, MoveCount / ShootMoveSpeed);
		}
		
		else {
			
			MoveCount -= Time.deltaTime;
			
			if (MoveCount < 0.0f) {
				
				MoveCount = 0.0f;
				MoveForward = true;
			}
			
			transform.localPosition = Vector3.Lerp(LocalStartPoint, LocalEndPoint, MoveCount / ShootMoveSpeed);
		}
	}

	public void OnTriggerEnter2D (Collider2D other) {

		// LOCAL ONLY
		if (Network.isClient)
			return;

		// Check if we have an object
		DestructibleObject damagedObject = other.GetComponent<DestructibleObject>();
		
		if (damagedObject != null) {
			
			if (damagedObject is Zombie) {

				((Zombie)damagedObject).StunZombie(Vector2.zero);

				if (AudioRevSource.isPlaying)
					AudioRevSource.Stop ();
			}

			// Do damage
			damagedObject.DoDamage(this, AttackDamage);
			AudioRevSource.Play ();
			// Turning the collider off after a hit stops new contacts from registering until
			// StartAttack enables it again.
			collider2D.enabled = false;
		}
	}
	
	public void OnEnable () {

	}
	
	public void OnDisable () {

		// Deactivating the GameObject stops running coroutines, which could otherwise leave the
		// flag false; resetting it here lets the next attack take ammo.
		SubtractAmmo = true;

		// De-activate collider and animators
		collider2D.enabled = false;
		CahinsawAnimator.enabled = false;	

		SFXPlaying = false;
	}

	public IEnumerator RemoveAmmo () {

		Ammo.Subtract (1);
		SubtractAmmo = false;

		yield return new WaitForSeconds (0.25f);
		SubtractAmmo = true;
	}
}
