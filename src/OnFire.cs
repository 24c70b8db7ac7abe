/*
 * Sets the DestructibleObject on the same GameObject burning for a short time as an added
 * component, dealing fire damage under a pooled flame effect. Awake takes the effect from the
 * particle pool and attaches it to this transform. Update counts down two timers, applies damage
 * only when this peer is not a network client, and when the flame runs out returns the effect and
 * removes just this component. Kills are credited to Owner through RegisterKill.
 */
using UnityEngine;

public class OnFire : MonoBehaviour, IDamageDealer
{
    private DestructibleObject ObjectOnFire;
    private float FlameCounter;
	private float DamageCounter;
	public string MetricIncreaseName { get; set; }
	public Player Owner { get; set; }
	public PooledParticleSystem OnFireEffect { get; set; }
	
	public int AttackDamage
	{
		get { return 2; }
	}

	public DamageType AttackType
	{
		get { return DamageType.FIRE_DAMAGE; }
	}

	public Transform Transform
	{
		get { return transform; }
	}

	public void RegisterKill(DestructibleObject destroyedObject)
	{
		if(Owner == null)
			return;

		if(destroyedObject is Zombie)
		{
			// A Zombie kill adds score equal to its EnemyType value, and a PlayerZombie kill
			// scores as an ordinary zombie.
			Owner.IncreaseScore((int)((Zombie)destroyedObject).EnemyType);
			Owner.IncrementMetrics(MetricIncreaseName, "fire_kills");
		}
		else if (destroyedObject is PlayerZombie)
		{
			Owner.IncreaseScore((int)EnemyType.ZOMBIE);
			Owner.IncrementMetrics(MetricIncreaseName, "fire_kills");
		}
		
		Owner.IncrementMetric(destroyedObject.DestroyedMetricName);
	}
	
	public void Awake()
	{
		Reset();
		ObjectOnFire = GetComponent<DestructibleObject>();
		
		OnFireEffect = MonoSingleton<ParticlePoolManager>.instance.CreateParticleInstance(ParticleType.ON_FIRE, transform.position, transform.rotation, false);
		
		if(OnFireEffect == null)
		{
			OnFireEffect = Instantiate(MonoSingleton<ParticlePoolManager>.instance.ParticlePools[(int)ParticleType.ON_FIRE].InstancePrefab.gameObject, transform.position, transform.rotation) as PooledParticleSystem;
			MonoSingleton<ParticlePoolManager>.instance.ParticlePools[(int)ParticleType.ON_FIRE].Add(OnFireEffect);
		}
		
		OnFireEffect.transform.parent = transform;
		// Offsets the flame by a random point up to 0.1 units from the object's origin.
		OnFireEffect.transform.localPosition = Random.insideUnitCircle * 0.1f;
		OnFireEffect.gameObject.SetActive(true);
	}
	
	public void SetFireEffectPosition(Vector3 position)
	{
		OnFireEffect.transform.position = position;
	}

    public void Update()
    {
        if (!Network.isClient)
        {
            DamageCounter -= Time.deltaTime;
            if (DamageCounter <= 0)
            {
                DamageCounter = 2.5f;
                if (ObjectOnFire != null)
                    ObjectOnFire.DoDamage(this, AttackDamage);
            }
        }

        FlameCounter -= Time.deltaTime;

        if (FlameCounter <= 0)
        {
            MonoSingleton<ParticlePoolManager>.instance.ReturnParticleToPool(OnFireEffect);
            Destroy(this);
        }
    }

    public void Reset()
    {
        // With these values one damage tick lands at 2 s, and the next would be due at 4.5 s,
        // after the flame ends at 2.75 s, so a burn deals one tick.
        FlameCounter = 2.75f;
        DamageCounter = 2f;
    }

    public void ResetForBomber()
    {
        // Only the first tick moves earlier, to 1 s, and the next would fall at 3.5 s, still after
        // the flame ends.
        FlameCounter = 2.75f;
        DamageCounter = 1f;
    }
}
