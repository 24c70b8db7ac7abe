/*
 * A variant of the zombie melee hit that also shows an attack sprite on the attacker for 0.25 s
 * after each hit. It is deactivated on network clients. It swings again 0.6 s after a miss or
 * barricade hit and 1 s after a player hit, and it passes only a damage amount, with no damage
 * dealer.
 */
using UnityEngine;
using System.Collections;

public class ZombieAttackFrame : MonoBehaviour
{
	public Agent Attacker;
	public Sprite AttackFrame;
	public ZombieData Data;

	public bool HitPlayer { get; set; }

	public void Awake()
  	{
		if(Network.isClient)
		{
			gameObject.SetActive(false);
		}
  	}

	public void OnEnable()
	{
		StopAllCoroutines();
		StartCoroutine(WaitToHitAgain());
	}

  public System.Collections.IEnumerator WaitToHitAgain()
  {
    while(true)
    {
      Attack();

      if(HitPlayer)
      {
         yield return new WaitForSeconds(1f);
         HitPlayer = false;
      }
      else
      {
         yield return new WaitForSeconds(0.6f);
      }
    }
  }

	private void Attack()
	{
		if(Attacker.IsDestroyed())
			return;
		
		// Only the single collider that OverlapCircle returns is struck on each swing.
		Collider2D col = Physics2D.OverlapCircle(transform.position, Data.AttackRadius, Data.AttackLayerMask);

		if(col != null)
		{
			DestructibleObject destroyableObject = col.gameObject.GetComponent<DestructibleObject>();

			if(destroyableObject != null && !destroyableObject.IsDestroyed())
			{
				if(destroyableObject is Player)
				{
					MonoSingleton<ParticlePoolManager>.instance.CreateParticleInstance(ParticleType.HIT_EFFECT, destroyableObject.transform.position, destroyableObject.transform.rotation, true);
					destroyableObject.DoDamage(Data.AttackDamage);
					HitPlayer = true;
					// Each hit starts its own revert coroutine, which restores the sprite 0.25 s
					// later.
					StartCoroutine(RevertToWalkingFrame());

					if(!destroyableObject.IsDestroyed() && Attacker is Zombie)
					{
						((Zombie)Attacker).Target = ((Player)destroyableObject);
					}
				}
				else if(destroyableObject is Barricade)
				{
					StartCoroutine(RevertToWalkingFrame());
					MonoSingleton<ParticlePoolManager>.instance.CreateParticleInstance(ParticleType.HIT_OBSTACLE_EFFECT, transform.position + transform.right * 0.1f, transform.rotation, true);
					// Barricades take double damage, so an AttackDamage of 4 deals 8.
					destroyableObject.DoDamage(Data.AttackDamage * 2);
				}
			}
		}
	}

	private System.Collections.IEnumerator RevertToWalkingFrame()
	{
		Attacker.GetComponent<SpriteRenderer>().sprite = AttackFrame;
		yield return new WaitForSeconds(0.25f);

        // The sprite is restored only for a Zombie that is still alive, and other Agents keep the
        // attack frame.
        if (Attacker is Zombie && !Attacker.IsDestroyed())
        {
            Attacker.GetComponent<SpriteRenderer>().sprite = ((Zombie)Attacker).OldSprite;
        }
	}
}
