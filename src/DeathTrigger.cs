/*
 * A kill zone: any DestructibleObject entering it takes 1000 projectile-type damage, and Agents
 * also get the HitEffect particle. When DestructibleObject.DoDamage calls back RegisterKill for a
 * Player it killed, PlayerKillMetric is incremented.
 */
using UnityEngine;
public class DeathTrigger : MonoBehaviour, IDamageDealer 
{
	public ParticleType HitEffect;
	public string PlayerKillMetric;
	public Transform Transform
	{
		get {return transform;}
	}
	public DamageType AttackType
	{
		get {return DamageType.PROJECTILE_DAMAGE;}
	}
	public int AttackDamage
	{
		get { return 1000; }
	}
	
	public void RegisterKill(DestructibleObject destroyedObject)
	{
		if(destroyedObject is Player)
		{
			((Player)destroyedObject).IncrementMetric(PlayerKillMetric);
		}
	}

	public void OnTriggerEnter2D(Collider2D other)
	{
		DestructibleObject receiver=other.GetComponent<DestructibleObject>();
		if(receiver!=null)
		{
			receiver.DoDamage(this,AttackDamage);
			
			if(receiver is Agent)
			{
				ParticlePoolManager.instance.CreateParticleInstance(HitEffect,receiver.transform.position,receiver.transform.rotation,true);
			}
		}
	}
}
