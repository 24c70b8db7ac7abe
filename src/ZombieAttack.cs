/*
 * Gives a zombie its melee hit: a repeating coroutine checks a circle around this object and
 * damages a Player or Barricade it finds there, and kills are credited through RegisterKill. Awake
 * deactivates it on network clients, so hits are resolved only on the server or offline. After
 * hitting a player it waits longer before the next swing.
 */
using UnityEngine;
using System.Collections;

public class ZombieAttack : MonoBehaviour, IDamageDealer
{
	public Agent Attacker;
	public ZombieData Data;

	public bool HitPlayer { get; set; }
	public Transform Transform { get { return this.transform; } }
	public DamageType AttackType { get { return DamageType.MELEE_DAMAGE; } }
	public int AttackDamage { get { return Data.AttackDamage; } }

	public void RegisterKill(DestructibleObject destroyedObject)
	{
		// A player kill adds the attacker's kill metric to the dead player, and a PlayerZombie
		// attacker also counts a brain eaten.
		if(destroyedObject is Player)
		{
			((Player)destroyedObject).IncrementMetric(Data.KillMetricName);
			
			if(Attacker is PlayerZombie)
			{
				((PlayerZombie)Attacker).IncreaseBrainsEaten();
			}
		}
	}

	public void Awake()
	{
		if(Network.isClient)
		{
			gameObject.SetActive(false);
		}
	}

	public void OnEnable()
	{
		// Stopping first keeps re-enabling from starting a second attack loop.
		StopAllCoroutines();
		StartCoroutine(WaitToHitAgain());
	}

  public System.Collections.IEnumerator WaitToHitAgain()
  {
    while(true)
    {
      Attack();

      // A player hit waits 1 s, while a miss or a barricade hit waits a random 0.55 to 0.65 s.
      if(HitPlayer)
      {
         yield return new WaitForSeconds(1f);
         HitPlayer = false;
      }
      else
      {
         yield return new WaitForSeconds(Random.Range(0.55f, 0.65f));
      }
    }
  }

	private void Attack()
	{
		if(Attacker.IsDestroyed())
			return;
		
		// OverlapCircle returns a single collider, so each swing strikes at most one target even
		// if several are in range.
		Collider2D col = Physics2D.OverlapCircle(transform.position, Data.AttackRadius, Data.AttackLayerMask);

		if(col != null)
		{
			DestructibleObject destroyableObject = col.gameObject.GetComponent<DestructibleObject>();

			if(destroyableObject != null && !destroyableObject.IsDestroyed())
			{
				if(destroyableObject is Player)
				{
					MonoSingleton<ParticlePoolManager>.instance.CreateParticleInstance(ParticleType.HIT_EFFECT, destroyableObject.transform.position, destroyableObject.transform.rotation, true);
					destroyableObject.DoDamage(this, AttackDamage);
					HitPlayer = true;

					// A player who survives the hit becomes the Zombie's Target.
					if(!destroyableObject.IsDestroyed() && Attacker is Zombie)
					{
						((Zombie)Attacker).Target = ((Player)destroyableObject);
					}
				}
				else if(destroyableObject is Barricade)
				{
					MonoSingleton<ParticlePoolManager>.instance.CreateParticleInstance(ParticleType.HIT_OBSTACLE_EFFECT, transform.position + transform.right * 0.1f, transform.rotation, true);
					destroyableObject.DoDamage(this, AttackDamage);
				}
			}
		}
	}
}
