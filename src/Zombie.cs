/*
 * A pooled enemy that chases an Agent chosen by the server. Awake rolls max health and, outside
 * clients, speed, relaying the speed to clients; Start registers server and offline instances with
 * EnemyPoolManager. Update fades a dead zombie out over five seconds before pooling it, counts
 * down a 0.2-second stun, or steers toward Target. Steering recomputes direction every
 * Data.RotateUpdateDelay and replays PreviousVelocity in between. Target, speed and stun are
 * decided on the server and mirrored through RPCs, while PrepareForPool and ResetZombie take the
 * zombie out of play and back into it.
 */
using UnityEngine;

public class Zombie : Agent
{
	public override string DestroyedMetricName
	{
		get { return Data.KilledMetricName; }
	}
	
	private float DeadCounter=5;
	public ZombieData Data;
	public EnemyType EnemyType;
	private float RotateUpdateCounter;
	
	public bool Stun=false;
	private float StunCounter=0;
	
	public Agent Target {get;set;}

	public Vector2 PreviousVelocity {get;set;}

	public Sprite OldSprite;

	public override void Awake()
	{
		// Max health and speed are rolled between the Data minimums and the configured values
		// before base.Awake runs.
		Health.MaxValue=Random.Range(Data.MinHealth,Health.MaxValue);

		if(!Network.isClient)
		{
			Speed=Random.Range(Data.MinMoveSpeed,Speed);
			// Leg animation speed follows movement speed; for example, a speed of 0.5 plays at
			// 0.8.
			LegsAnimator.speed=Speed+0.3f;
			if(Network.isServer)
			{
				networkView.RPC("SetZombieSpeed",RPCMode.Others,Speed);
			}
		}
		
		OldSprite=((SpriteRenderer)renderer).sprite;
		base.Awake();
	}

	public void Start()
	{
		if(!Network.isClient)
		{
			EnemyPoolManager.instance.AddPreSpawnedActiveToPool(this);
		}
	}
	
	public void Update()
	{
		if(IsDestroyed())
		{
			DeadCounter-=Time.deltaTime;
			SpriteRenderer renderer=((SpriteRenderer)this.renderer);
			if(DeadCounter<=0)
			{
				// Alpha is reset to opaque before pooling so that a reused zombie is not
				// invisible.
				renderer.color=new Color(1,1,1,1);
				EnemyPoolManager.instance.ReturnEnemyToPool(this);
			}
			else
			{
				// For example, 2.5 s left gives an alpha of 0.5.
				float alpha=DeadCounter/5;
				renderer.color=new Color(1,1,1,alpha);
			}
			return;
		}
		
		if(Stun)
		{
			StunCounter+=Time.deltaTime;
			if(StunCounter>=0.2f)
			{
				DisableZombieStun();
				// Zeroing the counter makes the next frame recompute steering right away instead
				// of keeping the pre-stun velocity.
				RotateUpdateCounter=0;
			}
		}
		else if(Target!=null)
		{
			RotateUpdateCounter-=Time.deltaTime;	
			if(RotateUpdateCounter<=0)
			{
				RotateUpdateCounter=Data.RotateUpdateDelay;
				Vector3 dir= Target.transform.position - transform.position;
				{
					// Comparing squared distance avoids a square root. The default of 0.1225 is a
					// 0.35-unit reach, inside which the zombie halts and its walk animation stops.
					if(dir.sqrMagnitude<=Data.AttackDistanceSquared)
					{
						CachedRigidBody2D.velocity=Vector2.zero;
						PreviousVelocity=Vector2.zero;
						CachedRigidBody2D.angularVelocity=0;
						LegsAnimator.SetBool(Agent.WalkingHash,false);
					}
					else
					{
						PreviousVelocity=dir.normalized*Speed;
						CachedRigidBody2D.velocity=PreviousVelocity;
						LegsAnimator.SetBool(Agent.WalkingHash,true);
					}
				}
				
				float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
				transform.rotation= Quaternion.AngleAxis(angle, Vector3.forward);

				// Retargeting happens only on the server or offline, and only while PlayersAlive
				// reports a living player.
				if(Target.IsDestroyed()&&PlayerManager.instance.PlayersAlive() && !Network.isClient)
				{
					SetTarget(PlayerManager.instance.GetRandomPlayer());
				}

				// A moan is rolled once per steering update and plays when Random.value is at or
				// above 0.997, about 0.3 percent of the time. Moan index 2 plays at a lower
				// volume.
				if(Random.value>=0.997f)
				{
					int index=Data.GetRandomZombieMoanIndex();
					if(index==2)
					{
						AudioManager.instance.PlayClip(Data.GetMoanSound(index),0.03f);
					}
					else
					{
						AudioManager.instance.PlayClip(Data.GetMoanSound(index),0.1f);
					}
				}
			}
			else
			{
				// Between steering updates, the stored velocity is reapplied and spin is
				// cancelled, so physics contacts don't change the course.
				CachedRigidBody2D.velocity=PreviousVelocity;
				CachedRigidBody2D.angularVelocity=0;
			}
		}
		else
		{
			if(PlayerManager.instance.PlayersAlive() && !Network.isClient)
			{
				SetTarget(PlayerManager.instance.GetRandomPlayer());
			}
		}
	}
	
	public override void DoDamage(IDamageDealer damageDealer,int damage)
	{
		if(IsDestroyed()) return;
		
		switch(damageDealer.AttackType)
		{
		case DamageType.PROJECTILE_DAMAGE:
			ParticlePoolManager.instance.CreateParticleInstance(ParticleType.HIT_EFFECT,
			                                                    damageDealer.Transform.position,
			                                                    damageDealer.Transform.rotation,
			                                                    true);
			AudioManager.instance.PlayClip(Data.HitSound,0.1f);
			break;
		case DamageType.MELEE_DAMAGE:
			ParticlePoolManager.instance.CreateParticleInstance(ParticleType.HIT_EFFECT,
			                                                    transform.position,
			                                                    transform.rotation,
			                                                    true);
			AudioManager.instance.PlayClip(Data.HitSound,0.1f);
			break;
		case DamageType.EXPLOSIVE_DAMAGE:
			damage*=10;
			break;
		}
		
		Health.Remove(damage);
		if(Health.IsEmpty())
		{
			OnDestruction();
			damageDealer.RegisterKill(this);
		}
	}
	
	public override void DoDamage(int damage)
	{
		if(Network.isClient) return;
		base.DoDamage(damage);
		AudioManager.instance.PlayClip(Data.HitSound,0.1f);
	}
	
	[RPC]
	public void SetZombieRotation(Quaternion rotation)
	{
		transform.rotation=rotation;
	}
	
	[RPC]
	public void PrepareForPool()
	{
		// Syncing is turned off and the collider, sprite, first child and legs are hidden.
		// Disabling the component also stops Update until it is enabled again.
		networkView.stateSynchronization=NetworkStateSynchronization.Off;
		DeadCounter=5;
		collider2D.enabled=false;
		CachedRigidBody2D.velocity=Vector2.zero;
		CachedRigidBody2D.angularVelocity=0;
		((SpriteRenderer)renderer).enabled=false;
		transform.position=transform.position;
		transform.rotation=Quaternion.identity;
		transform.GetChild(0).gameObject.SetActive(false);
		LegsAnimator.gameObject.SetActive(false);
		enabled=false;
		Stun=false;
	}
	
	[RPC]
	public void ResetZombie(Vector3 position)
	{
		AgentRest(position);
	}
	
	public override void AgentRest(Vector3 position)
	{
		// The death sprite set in AgentDied is swapped back for the sprite saved in Awake.
		base.AgentRest(position);
		((SpriteRenderer)renderer).sprite=OldSprite;
	}
	
	public void SetTarget(Agent target)
	{
		Target=target;
		if(Network.isServer)
		{
			// Clients receive the target as a NetworkViewID and resolve it with NetworkView.Find
			// in SetZombieTarget.
			networkView.RPC("SetZombieTarget",RPCMode.Others, target.networkView.viewID);
		}
	}
	
	[RPC]
	public void SetZombieTarget(NetworkViewID objectViewID)
	{
		Target=NetworkView.Find(objectViewID).gameObject.GetComponent<Agent>();
	}

	[RPC]
	public void SetZombieSpeed(float speed)
	{
		Speed=speed;
	}
	
	[RPC]
	public void StunZombie(Vector3 pushForce)
	{
		Stun=true;
		StunCounter=0;
		CachedRigidBody2D.velocity=pushForce;
		if(Network.isServer)
		{
			networkView.RPC("StunZombie",RPCMode.Others,pushForce);
		}
	}
	
	[RPC]
	public void DisableZombieStun()
	{
		Stun=false;
		if(Network.isServer)
		{
			networkView.RPC("DisableZombieStun",RPCMode.Others);
		}
	}
	
	public override void OnDestruction()
	{
		DeadCounter=5;
		base.OnDestruction();
	}
	
	public override void AgentDied()
	{
		((SpriteRenderer)renderer).sprite=Data.DeadSprite;
		CachedRigidBody2D.velocity=Vector2.zero;
		base.AgentDied();
		// Each death lowers the pool manager's ActiveEnemies count by one.
		EnemyPoolManager.instance.ActiveEnemies--;
	}

	public override void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
	{
		if(stream.isWriting)
		{
			Vector3 pos=transform.position;
			Vector3 velocity=CachedRigidBody2D.velocity;
			stream.Serialize(ref pos);
			stream.Serialize(ref velocity);
		}
		else
		{
			Vector3 pos=Vector3.zero;
			Vector3 velocity=Vector3.zero;
			stream.Serialize(ref pos);
			stream.Serialize(ref velocity);
			// Unlike DestructibleObject, the reader only eases position with the same
			// extrapolation and leaves velocity untouched.
			transform.position=Vector3.Lerp(transform.position,pos+velocity*(float)(Network.time-info.timestamp),(0.5f+(float)(Network.time-info.timestamp)));
		}
	}
}
