/*
 * Wraps a ParticleSystem for pooling: RestartParticle activates and plays it, StopParticle stops
 * and deactivates it, and Update returns it to ParticlePoolManager as soon as it is no longer
 * playing.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class PooledParticleSystem : MonoBehaviour
{
	public ParticleSystem ParticleSystem{get;set;}
	public ParticleType ParticleType{get;set;}

	
	public void Awake()
	{
		//set up default values
		ParticleSystem = GetComponent<ParticleSystem>();
		ParticleSystem.renderer.sortingLayerName = "Above Player";
	}

	public void RestartParticle()
	{
		enabled = true;
		gameObject.SetActive(true);
		ParticleSystem.Play();
	}
	
	public void StopParticle()
	{
		enabled = false;
		ParticleSystem.Stop();
		// Disabling the component and the object stops Update, so the return happens once per
		// play.
		gameObject.SetActive(false);
	}

	public void Update()
	{
		if(!ParticleSystem.isPlaying)
		{
			MonoSingleton<ParticlePoolManager>.instance.ReturnParticleToPool(this);
		}
	}
}
