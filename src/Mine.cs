/*
 * Unlike the base grenade, the countdown arms the mine instead of detonating it. Any trigger entry
 * or stay while armed disarms it, resets the fuse and explodes.
 */
using UnityEngine;

public class Mine : Grenade {

	public bool Armed {	get; set; }

	public override void Update () {

		ExplodeCounter -= Time.deltaTime;
			
		if (ExplodeCounter <= 0.0f)
			Armed = true;
	}

	public void OnTriggerEnter2D () {
		
		if (Armed) {
			
			Armed = false;
			ExplodeCounter = ExplodeTime;
			Explode();
		}
	}
	
	public void OnTriggerStay2D () {
		
		if (Armed) {
			
			Armed = false;
			ExplodeCounter = ExplodeTime;
			Explode();
		}
	}
}
