/*
 * Drives the boss as a timed state machine. Update dispatches on State: the two MOVE_SHOOT modes
 * chase and fire at a target player, and a countdown switches to one of two special attacks.
 * BEGIN_* states and INTRO start a coroutine that at once moves State to a running value. A
 * finished attack sets BEGIN_RECOVERING, and recovery waits, picks a move mode again and re-arms
 * the countdown. Both arms aim and shoot through BossArmController.
 */
using UnityEngine;
using System.Collections;

public class BossAIController : MonoBehaviour {

	public enum BossState
	{
		MOVE_SHOOT,
		MOVE_SHOOT2,
		BEGIN_ARC,
		ARCING,
		BEGIN_RAPID,
		RAPID_FIRE,
		BEGIN_CROSS,
		CROSSING_ATTACK,
		BEGIN_CIRCLE,
		CIRCLE_ATTACK,
		BEGIN_RECOVERING,
		RECOVERING,
		INTRO

	}

	public Agent Target;
	public BossArmController LeftArm;
	public BossArmController RightArm;
	public BossZombie BossComponent;
	public AudioClip[] BossLaughs;

	/// <summary>
	/// Body rotation is eased by SmoothDampAngle, which needs RotationVelocity kept between frames.
	/// </summary>
	private float TargetRotation;
	private float RotationVelocity;
	private float SmoothTime = 0.2f;
	private bool LastShootLeft;
	/// <summary>
	/// ShotCounter adds up seconds between shots in the move modes. NextSpecialCounter counts down
	/// the seconds left until a special attack.
	/// </summary>
	private float ShotCounter;
	private float NextSpecialCounter = 30.0f;
	private BossState State = BossState.INTRO;

	public void Start()
	{
		BossComponent.LegsAnimator.SetBool(Agent.WalkingHash, false);
		
		// DelayTransition points the camera at the boss for one second. Meanwhile INTRO keeps the
		// boss idle for five seconds.
		StartCoroutine(DelayTransition());
	}

	public IEnumerator DelayTransition()
	{
		// Keeps the camera's own z so the view depth is unchanged when snapping to the boss.
		Camera.main.transform.position = new Vector3(transform.position.x, transform.position.y, Camera.main.transform.position.z);
		GameObject oldTarget = Camera.main.GetComponent<CameraController>().Target;
		Camera.main.GetComponent<CameraController>().Target = gameObject;
		yield return new WaitForSeconds(1.0f);
		Camera.main.GetComponent<CameraController>().Target = oldTarget;
	}

	public void Update()
	{
		// A random player is picked once and kept until the reference becomes null.
		if (Target == null)
		{
			Target = MonoSingleton<PlayerManager>.instance.GetRandomPlayer();
		}

		switch (State)
		{

			case BossState.MOVE_SHOOT:
			MoveShootAIUpdate();
			break;
			case BossState.MOVE_SHOOT2:
			MoveShoot2AIUpdate();
			break;
			case BossState.BEGIN_ARC:
			// Each coroutine sets State before its first yield, so the next frame no longer
			// matches this case and no second copy starts.
			StartCoroutine(StartArcAttack());
			break;
			case BossState.BEGIN_RECOVERING:
			StartCoroutine(StartRecovering());
			break;
			case BossState.BEGIN_RAPID:
			StartCoroutine(StartRapidFireAttack());
			break;
			case BossState.INTRO:
			StartCoroutine(StartIntro());
			break;
		}
	}

	public void MoveShootAIUpdate()
	{
		LeftArm.AimAtPosition(Target.transform.position, 0.2f);
		RightArm.AimAtPosition(Target.transform.position, 0.2f);

		Vector3 targetDirection = (Target.transform.position - transform.position).normalized;
		RotateTowardDirection(targetDirection);
		MoveInDirection(targetDirection);
		ShotCounter += Time.deltaTime;
		// Fires every 0.6 seconds, one arm at a time, e.g. left at 0.6 s and right at 1.2 s.
		if (ShotCounter >= 0.6f)
		{
			ShotCounter = 0;
			ShootAlternating();
		}
		
		UpdateToSpecial();
	}
	
	public void MoveShoot2AIUpdate()
	{
		LeftArm.AimAtPosition(Target.transform.position, 0.2f);
		RightArm.AimAtPosition(Target.transform.position, 0.2f);
		
		Vector3 targetDirection = (Target.transform.position - transform.position).normalized;
		RotateTowardDirection(targetDirection);
		MoveInDirection(targetDirection);
		
		ShotCounter += Time.deltaTime;
		// Half the rate of MOVE_SHOOT but with both arms at once, so bullets per second stay the
		// same.
		if (ShotCounter >= 1.2f)
		{
			ShotCounter = 0;
			ShootDouble();
		}
		
		UpdateToSpecial();
	}

	public void UpdateToSpecial()
	{
		NextSpecialCounter -= Time.deltaTime;
		if (NextSpecialCounter <= 0.0f)
		{
			// Int Random.Range excludes the upper bound, so the 0..1 pick below chooses arc or
			// rapid fire with equal odds.
			int laughIndex = Random.Range(0, BossLaughs.Length);
			MonoSingleton<AudioManager>.instance.PlayClip(BossLaughs[laughIndex], 0.15f);
			int random = Random.Range(0, 2);
			switch (random)	
			{
				case 0:
				State = BossState.BEGIN_ARC;
				break;
				case 1:
				State = BossState.BEGIN_RAPID;
				break;
			}
		}
	}

	public void RotateTowardDirection(Vector2 direction)
	{
		// Atan2 yields -180..180 while eulerAngles.z is 0..360. SmoothDampAngle wraps the
		// difference and turns the short way.
		TargetRotation = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
		
		float currentRotation = transform.rotation.eulerAngles.z;
		if(Mathf.Abs(currentRotation - TargetRotation) > float.Epsilon) // not floating point error
		{
			transform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.SmoothDampAngle(currentRotation, TargetRotation, ref RotationVelocity, SmoothTime)));
		}
	}
	
	public void MoveInDirection(Vector2 direction)
	{
		// Speed is one unit per second toward the target, overwritten each frame rather than
		// accumulated.
		rigidbody2D.velocity = direction * 1.0f;
		BossComponent.LegsAnimator.SetBool(Agent.WalkingHash, true);
	}

	public IEnumerator StartArcAttack()
	{
		BossComponent.LegsAnimator.SetBool(Agent.WalkingHash, false);

		State = BossState.ARCING;
		float timer = 0;
		// For the first second the arms spread to -30 and 30 locally while the body turns to face
		// the target. They then sweep across to the opposite angles with a 3 second smooth time,
		// firing alternately every 0.15 s for six seconds, which sprays a fan of bullets.
		LeftArm.SetTargetLocalRotation(-30, 0.2f);
		RightArm.SetTargetLocalRotation(30, 0.2f);
		while (timer <= 1.0f)
		{
			timer += Time.deltaTime;

			Vector3 direction = (Target.transform.position - transform.position).normalized;
			RotateTowardDirection(direction);

			yield return null;
		}

		LeftArm.SetTargetLocalRotation(30, 3.0f);
		RightArm.SetTargetLocalRotation(-30, 3.0f);

		float shotTimer = 0;
		timer = 0;
		while (timer <= 6.0f)
		{
			timer += Time.deltaTime;
			shotTimer += Time.deltaTime;
			if (shotTimer >= 0.15f)
			{
				ShootAlternating();
				shotTimer = 0.0f;
			}

			yield return null;
		}
		
		LeftArm.SetTargetLocalRotation(0, 0.2f);
		RightArm.SetTargetLocalRotation(0, 0.2f);
		State = BossState.BEGIN_RECOVERING;
	}

	public IEnumerator StartRapidFireAttack()
	{
		BossComponent.LegsAnimator.SetBool(Agent.WalkingHash, false);
		float timer = 0;
		State = BossState.RAPID_FIRE;
		while (timer <= 1.0f)
		{
			timer += Time.deltaTime;
			// Unlike the arc, the arms track the target the whole time, so the six seconds of
			// alternating 0.15 s shots stay aimed at the player.
			LeftArm.AimAtPosition(Target.transform.position, 0.2f);
			RightArm.AimAtPosition(Target.transform.position, 0.2f);

			Vector3 direction = (Target.transform.position - transform.position).normalized;
			RotateTowardDirection(direction);

			yield return null;
		}

		float shotTimer = 0;
		timer = 0;
		while (timer <= 6.0f)
		{
			LeftArm.AimAtPosition(Target.transform.position, 0.2f);
			RightArm.AimAtPosition(Target.transform.position, 0.2f);

			Vector3 direction = (Target.transform.position - transform.position).normalized;
			RotateTowardDirection(direction);

			timer += Time.deltaTime;
			shotTimer += Time.deltaTime;
			if (shotTimer >= 0.15f)
			{
				ShootAlternating();
				shotTimer = 0.0f;
			}

			yield return null;
		}
		
		LeftArm.SetTargetLocalRotation(0, 0.2f);
		RightArm.SetTargetLocalRotation(0, 0.2f);
		State = BossState.BEGIN_RECOVERING;
	}

	public IEnumerator StartRecovering()
	{
		State = BossState.RECOVERING;
		yield return new WaitForSeconds(2.0f);
		// Ints 0 and 1 map to MOVE_SHOOT and MOVE_SHOOT2, the first two enum members, so
		// reordering the enum changes this choice.
		State = (BossState)Random.Range(0, 2);
		// The next special attack comes 10 to 20 seconds later, replacing the initial 30.
		NextSpecialCounter = Random.Range(10.0f, 20.0f);
	}
	
	public IEnumerator StartIntro()
	{
		// RECOVERING has no Update case, so the boss stands idle for the wait.
		State = BossState.RECOVERING;
		yield return new WaitForSeconds(5.0f);
		State = (BossState)Random.Range(0, 2);
		NextSpecialCounter = Random.Range(10.0f, 20.0f);
	}
	
	public void ShootDouble()
	{
		LeftArm.ShootArm();
		RightArm.ShootArm();
	}
	
	public void ShootAlternating()
	{
		if (LastShootLeft)
		{
			RightArm.ShootArm();
		}
		else
		{
			LeftArm.ShootArm();
		}
		
		// Toggling after each shot alternates the arms, starting with the left.
		LastShootLeft = !LastShootLeft;
	}
}
