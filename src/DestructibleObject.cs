/*
 * Base for damageable objects built around the Health vital. DoDamage removes health and, once it
 * is empty, runs OnDestruction. OnDestruction returns attached fire effects to the particle pool,
 * has other peers do the same through the DestroyDestructible RPC when run on the server, and then
 * destroys the object.
 */
using UnityEngine;
public class DestructibleObject : MonoBehaviour
{
	public Vital Health;
	public bool FudgeFire=false;
	public Vector2 AdditionalVelocity=Vector2.zero;

	public virtual string DestroyedMetricName
	{
		get {return "objects_destroyed";}
	}

	public virtual void Awake()
	{
		// Offline, syncing is switched off and the NetworkView disabled.
		if(!Network.isServer && !Network.isClient && networkView!=null)
		{
			networkView.stateSynchronization=NetworkStateSynchronization.Off;
			networkView.enabled=false;
		}

		Health.RestoreVitalToFull();
		if(rigidbody2D)
		{
			// For example, a mass of 2 gives an inertia of 0.2.
			rigidbody2D.inertia=rigidbody2D.mass/10f;
		}
	}
	
	public virtual void DoDamage(int damage)
	{
		Health.Remove(damage);
		if(Health.IsEmpty())
		{
			// Unlike the dealer overload, this one credits no kill.
			OnDestruction();
		}
	}
	
	public virtual void DoDamage(IDamageDealer damageDealer,int damage)
	{
		if(IsDestroyed()) return;
		
		switch(damageDealer.AttackType)
		{
		case DamageType.EXPLOSIVE_DAMAGE:
			// Explosive hits count ten times, so 3 damage becomes 30.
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
	
	public virtual void OnDestruction()
	{
		OnFire[] onFires=GetComponentsInChildren<OnFire>();
		foreach(OnFire onFire in onFires)
		{
			onFire.OnFireEffect.transform.parent=null;
			ParticlePoolManager.instance.ReturnParticleToPool(onFire.OnFireEffect);
		}

		if(Network.isServer)
		{
			networkView.RPC("DestroyDestructible",RPCMode.Others);
		}
		Destroy(gameObject);
	}
	
	[RPC]
	public void DestroyDestructible()
	{
		OnDestruction();
	}
	
	[RPC]
	public void SetOnFire()
	{
		gameObject.AddComponent<OnFire>();
	}
	
	public bool IsDestroyed()
	{
		return Health.IsEmpty();
	}

	public void FixedUpdate()
	{
		// AdditionalVelocity is a one-step push: it is applied for a single physics step and then
		// cleared.
		if(AdditionalVelocity!=Vector2.zero)
		{
			transform.position+=new Vector3(AdditionalVelocity.x,AdditionalVelocity.y,0)*Time.fixedDeltaTime;
			AdditionalVelocity=Vector2.zero;
		}
	}

	public virtual void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
	{
		if(stream.isWriting)
		{
			Vector3 pos=transform.position;
			Vector3 velocity=rigidbody2D.velocity;
			stream.Serialize(ref pos);
			stream.Serialize(ref velocity);
		}
		else
		{
			Vector3 pos=Vector3.zero;
			Vector3 velocity=Vector3.zero;
			stream.Serialize(ref pos);
			stream.Serialize(ref velocity);
			rigidbody2D.velocity=velocity;
			// The reader extrapolates by message age and lerps with t = 0.5 + age, which
			// Vector3.Lerp clamps. For example, an age of 0.1 s and a velocity of (2,0,0) aim 0.2
			// ahead of the sent position with t = 0.6, and ages of 0.5 s or more snap to that
			// point.
			transform.position=Vector3.Lerp(transform.position,pos+velocity*(float)(Network.time-info.timestamp),(0.5f+(float)(Network.time-info.timestamp)));
		}
	}
}
