/*
 * The zombie a dead player continues as. Init takes over the old Player's owner and
 * InputController and hides both bodies. On the owning machine it also points the camera at the
 * zombie, hides HUD panels and starts the WaitToActive countdown, which after three seconds runs
 * RestPlayerZombie locally and on the other peers. The owner drives the zombie from input and
 * streams that input through UpdateZombieInput, while other peers replay the last input they
 * received. When destroyed, StartRevive runs on the owner, showing the dead sprite and repeating
 * the countdown.
 */
using UnityEngine;
using System.Collections;

public class PlayerZombie : Agent
{
	public override string DestroyedMetricName
	{
		get { return "player_zombie_kills"; }
	}
	
	public float AttackCoolDown=1f;

	public bool IsActive;

	public CircleCollider2D AttackCollider;

	public ZombieData Data;

	public Sprite OldSprite;
	
	public Player OldPlayer{get;set;}
	
	public NetworkPlayer Owner{get;set;}
	
	public InputController InputController{get;set;}
	
	public Vector2 LastMoveInput=Vector2.zero;
	public Vector2 LastAimInput=Vector2.zero;
	
	public void Init(Player oldPlayer,GameObject hat)
	{
		OldPlayer=oldPlayer;
		Owner=oldPlayer.Owner;
		
		oldPlayer.enabled=false;
		renderer.enabled=false;
		LegsAnimator.gameObject.SetActive(false);
		collider2D.enabled=false;
		OldPlayer.networkView.stateSynchronization=NetworkStateSynchronization.Off;
		OldPlayer.collider2D.enabled=false;
		this.InputController=OldPlayer.InputController;

		if(Owner==Network.player)
		{
			Camera.main.GetComponent<CameraController>().Target=gameObject;
			Hud.instance.WeaponPanel.SetActive(false);
			Hud.instance.HealthPelletBar.gameObject.SetActive(false);
			StartCoroutine(WaitToActive());
		}

		// The living sprite is saved so that RestPlayerZombie can swap it back after StartRevive
		// shows Data.DeadSprite.
		OldSprite=((SpriteRenderer)renderer).sprite;
		if(hat!=null)
		{
			// The local position is read before reparenting because setting the parent keeps the
			// world position; restoring it puts the hat at the same offset on the zombie.
			Vector3 hatPos=hat.transform.localPosition;
			hat.transform.parent=transform;
			hat.transform.localRotation=Quaternion.identity;
			hat.transform.localPosition=hatPos;
		}
	}
	
	public IEnumerator WaitToActive()
	{
		FloatingGUIFactory.instance.CreateFloatingText("3!",gameObject);
		yield return new WaitForSeconds(1f);
		FloatingGUIFactory.instance.CreateFloatingText("2!",gameObject);
		yield return new WaitForSeconds(1f);
		FloatingGUIFactory.instance.CreateFloatingText("1!",gameObject);
		yield return new WaitForSeconds(1f);
		FloatingGUIFactory.instance.CreateFloatingText("Zombie!!",gameObject);
		RestPlayerZombie();
		if(Owner==Network.player)
		{
			// The countdown text appears only where the coroutine runs, so activation reaches the
			// other peers through this RPC.
			networkView.RPC("RestPlayerZombie",RPCMode.Others);
		}
	}
	
	[RPC]
	public void StartRevive()
	{
		((SpriteRenderer)renderer).sprite=Data.DeadSprite;
		IsActive=false;
		StartCoroutine(WaitToActive());
		OldPlayer.Metrics.IncrementMetric("zombie_deaths");
		CachedRigidBody2D.velocity=Vector2.zero;

	}
	
	[RPC]
	public void RestPlayerZombie()
	{
		Health.RestoreVitalToFull();
		collider2D.enabled=true;
		renderer.sortingOrder=49;
		renderer.enabled=true;
		IsActive=true;
		OldPlayer.CachedSpriteRenderer.enabled=false;
		LegsAnimator.gameObject.SetActive(true);
		// All children of the old player are hidden, while the reparented hat now belongs to the
		// zombie.
		foreach(Transform child in OldPlayer.transform)
		{
			child.gameObject.SetActive(false);
		}
		((SpriteRenderer)renderer).sprite=OldSprite;
	}

	public void Update()
	{
		if(Network.isClient||Network.isServer)
		{
			if(Owner!=Network.player)
			{
				// Non-owners move from LastMoveInput even while inactive. A zero LastAimInput
				// gives Atan2(0,0) = 0, which faces along +x, but UpdateZombieInput never
				// overwrites a stored aim with zero.
				CachedRigidBody2D.velocity=LastMoveInput*Speed;
				float rotation = Mathf.Atan2(LastAimInput.y, LastAimInput.x) * Mathf.Rad2Deg;
				transform.rotation=Quaternion.AngleAxis(rotation, Vector3.forward);
				return;
			}
		}

		if(IsDestroyed()||!IsActive)
		{
			CachedRigidBody2D.velocity=Vector2.zero;
			return;
		}

		Vector2 move=InputController.MoveDirection;
		Vector2 aim=InputController.ShootDirection;
		Vector2 velocity=move*Speed;

		CachedRigidBody2D.velocity=velocity;
		if(aim!=Vector2.zero)
		{
			float rotation = Mathf.Atan2(aim.y, aim.x) * Mathf.Rad2Deg;
			transform.rotation=Quaternion.AngleAxis(rotation, Vector3.forward);
		}

		// Clients send input every frame, while the server sends only when move or aim differs
		// from the previous frame, because LastMoveInput and LastAimInput are updated after this
		// check.
		if(Network.isClient||(Network.isServer&&(LastMoveInput!=move||LastAimInput!=aim)))
		{
			networkView.RPC("UpdateZombieInput",RPCMode.Others,new Vector3(move.x,move.y),new Vector3(aim.x,aim.y));
		}
		
		LastMoveInput=move;
		LastAimInput=aim;
	}
	
	[RPC]
	public void IncreaseBrainsEaten()
	{
		OldPlayer.Metrics.IncrementMetric("brains_eaten");
		Debug.Log("Eaten");
	}

	[RPC]
	public void UpdateZombieInput(Vector3 move,Vector3 aim)
	{
		LastMoveInput=move;
		if(aim!=Vector3.zero)
		{
			LastAimInput=aim;
		}
	}

	[RPC]
	public void CollectZombieScrap()
	{
		OldPlayer.Metrics.IncrementMetric("scrap_collected");
		OldPlayer.Metrics.IncrementMetric("scrap_stolen");
		AudioManager.instance.PlayClip(OldPlayer.ScrapPickupSound,1f);
		// On the server with a remote owner, the metrics increment on the server's copy, and the
		// RPC repeats this method on the owner, whose copy increments too and shows the floating
		// text.
		if(Network.isServer && Owner!=Network.player)
		{
			networkView.RPC("CollectZombieScrap",Owner);
		}
		else
		{
			FloatingGUIFactory.instance.CreateFloatingText("+1 Scrap",gameObject);
		}
	}

	public override void DoDamage(int damage)
	{
		// Clients ignore this overload, so damage is resolved on the server or offline.
		if(Network.isClient) return;
		base.DoDamage(damage);
		if(OldPlayer.HitSound!=null)
		{
			AudioManager.instance.PlayClip(OldPlayer.HitSound,1f);
		}
	}
	
	public override void DoDamage(IDamageDealer damageDealer,int damage)
	{
		if(IsDestroyed()) return;
		
		switch(damageDealer.AttackType)
		{
		case DamageType.PROJECTILE_DAMAGE:
			// Projectile hits spark at the dealer's position and melee hits at the zombie.
			// Explosive damage is multiplied by ten and shows no effect.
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
	
	public override void OnDestruction()
	{
		base.OnDestruction();
		// The revive runs only on the owner: directly if this machine owns the zombie, or through
		// an RPC the server sends to the owner.
		if(Owner==Network.player)
		{
			StartRevive();
		}
		else if(Network.isServer)
		{
			networkView.RPC("StartRevive",Owner);
		}
	}
}
