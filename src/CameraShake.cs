using UnityEngine;

/// <summary>
/// Jitters the camera offset within a circle whose radius shrinks linearly. Each shake method sets
/// the magnitude and decay and re-enables the component, which disables itself once the magnitude
/// runs out.
/// </summary>
public class CameraShake : MonoBehaviour
{
	public Vector3 ShakeOffset { get; set; }
	private float Magnitude;
	private float Decay;

	public void Update()
	{
		if (Magnitude > 0)
		{
			ShakeOffset = Random.insideUnitCircle * Magnitude;
			// For example, HitShake starts at 0.2 and decays by 1 per second, so it lasts 0.2 s.
			Magnitude -= Decay * Time.deltaTime;
		}
		else
		{
			ShakeOffset = Vector3.zero;
			enabled = false;
		}
	}

	public void HitShake()
	{
		Magnitude = 0.2f;
		Decay = 1f;
		enabled = true;
	}

	public void ExplosionShake()
	{
		Magnitude = 0.4f;
		Decay = 0.8f;
		enabled = true;
	}

	public void MiniShake()
	{
		Magnitude = 0.07f;
		Decay = 1f;
		enabled = true;
	}
}
