/*
 * Eases one boss arm toward a target angle each frame and fires its BossProjectileShooter on
 * request. Callers set the goal as a local angle, or derive it from a world angle or a world
 * position. Update then smooths localRotation toward the goal using the most recently given smooth
 * time.
 */
using UnityEngine;

public class BossArmController : MonoBehaviour
{
	private float TargetRotation;
	private float RotationVelocity;
	private float SmoothTime = 0.2f;
	private BossProjectileShooter Shooter;

	public void Awake()
	{
		Shooter = GetComponent<BossProjectileShooter>();
	}

	public void SetTargetWorldRotation(float targetRotation, float smoothTime)
	{
		// Removes the parent's rotation to get a local angle in 0..360, e.g. world 90 with the
		// body at 30 gives 60.
		TargetRotation = (Quaternion.Euler(0.0f, 0.0f, targetRotation) * Quaternion.Inverse(transform.parent.rotation)).eulerAngles.z;
		SmoothTime = smoothTime;
	}

	public void SetTargetLocalRotation(float targetRotation, float smoothTime)
	{
		TargetRotation = targetRotation;
		SmoothTime = smoothTime;
	}
	
	public void Update()
	{
		float currentRotation = transform.localRotation.eulerAngles.z;
		if(Mathf.Abs(currentRotation - TargetRotation) > float.Epsilon) // not floating point error
		{
			// RotationVelocity persists across frames so the easing stays continuous when the goal
			// changes mid-turn.
			transform.localRotation = Quaternion.AngleAxis(Mathf.SmoothDampAngle(currentRotation, TargetRotation, ref RotationVelocity, SmoothTime), Vector3.forward);
		}
	}

	public void AimAtPosition(Vector3 position, float smoothTime)
	{
		Vector3 targetDirection = (position - transform.position).normalized;
		float worldRotation = Mathf.Atan2(targetDirection.y, targetDirection.x) * Mathf.Rad2Deg;
		SetTargetWorldRotation(worldRotation, smoothTime);
	}

	public void ShootArm()
	{
		Shooter.ShootProjectile();
	}
}
