/*
 * Must spool up before firing. Each attack call sets Spooling and holds it for 0.15 s, but fires
 * only once SpoolCounter reaches SpoolingTime. Update grows SpoolCounter while spooling and drains
 * it otherwise, keeping it within 0 to SpoolingTime.
 */
using UnityEngine;

public class MiniGun : ProjectileShooter {
	

	public Animator GunAnimator;
	private float SpoolCounter				= 0.0f;
	private float DeactiveCounter			= 0.0f;
	public float SpoolingTime				= 2.0f;

	public bool Spooling { get; set; }

	public override void StartAttack () {

		Spooling			= true;

		// With SpoolingTime 2, about 2 s of steady attack calls pass before the first shot. A 1 s
		// pause drains the counter to 1, so firing needs 1 more second of calls.
		if (SpoolCounter >= SpoolingTime) {
			
			GunAnimator.enabled	= true;
			base.StartAttack();
		}

		// Deactivate
		DeactiveCounter		= 0.15f;
	}

	public override void ClientFakeAttack (float ping) {
		
		Spooling			= true;
		
		if (SpoolCounter >= SpoolingTime) {
			
			GunAnimator.enabled	= true;
			base.ClientFakeAttack(ping);
		}
		
		// Deactivate
		DeactiveCounter		= 0.15f;
	}

	// Update is called once per frame
	public override void Update () {
		
		// De-activate
		DeactiveCounter -= Time.deltaTime;
		
		if (DeactiveCounter <= 0.0f) {
			
			Spooling			= false;
			DeactiveCounter		= 0.0f;
			GunAnimator.enabled	= false;
		}
		
		// Increment spooling time
		if (Spooling) {
			
			SpoolCounter += Time.deltaTime;
			
			if (SpoolCounter >= SpoolingTime)
				SpoolCounter = SpoolingTime;
		}
		
		// Decrement spooling time
		else {
			
			SpoolCounter -= Time.deltaTime;
			
			if (SpoolCounter <= 0.0f)
				SpoolCounter = 0.0f;	
		}
		
		// The base update runs after the spool bookkeeping each frame.
		base.Update();
	}
			
	public override void OnDisable () {

		GunAnimator.enabled	= false;
		DeactiveCounter		= 0.0f;
		Spooling			= false;

		base.OnDisable ();
	}
}
