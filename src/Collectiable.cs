/*
 * A pickup that, on the server or in an offline game, applies its CollectibleType effect to a
 * Player or PlayerZombie entering its trigger, records metrics, then hands itself to
 * CollectiblePoolManager. The pool hides it through PrepareCollectibleForPool and places it again
 * through ResetCollectible, and both can be called as RPCs.
 */
using UnityEngine;

[RequireComponent(typeof(CircleCollider2D))]
public class Collectiable : MonoBehaviour
{
	public CollectibleType CollectibleType;

	public void Awake()
	{
		GetComponent<CircleCollider2D>().isTrigger=true;
		transform.rotation=Quaternion.identity;
	}

	public void OnEnable()
	{
		// Clients turn the collider off so that only the server or an offline game resolves
		// pickups, and OnTriggerEnter2D also returns early on clients.
		if(Network.isClient)
		{
			collider2D.enabled=false;
		}
	}

	public void OnTriggerEnter2D(Collider2D hit)
	{
		if(Network.isClient) return;
		Player player=hit.GetComponent<Player>();
		if(player!=null)
		{
			switch(CollectibleType)
			{
			case CollectibleType.RANDOM_BOX:
				player.IncrementMetrics("supply_boxes_collected","collectibles");
				// Random.value lies in [0,1], so the bands give scrap 40% of the time and ammo,
				// bandage and special ammo 20% each; for example, 0.55 falls in the ammo band.
				float value=Random.value;
				if(value<=0.4f)
				{
					player.CollectScrap(1);
				}
				else if(value>0.4f&&value<=0.6f)
				{
					player.CollectRandomWeaponAmmo();
				}
				else if(value>0.6f&&value<=0.8f)
				{
					player.CollectBandage();
				}
				else if(value>0.8f)
				{
					player.CollectSpecialAmmo();
				}
				break;
			case CollectibleType.HEALTH:
				player.IncrementMetrics("health_packs_collected","collectibles");
				player.CollectBandage();
				break;
			case CollectibleType.CROSSBOW_BOLT:
				if(player.HasCrossbow())
				{
					player.IncrementMetrics("crossbow_bolts_collected","collectibles");
					player.CollectBolt();
				}
				else
				{
					// Without a crossbow the bolt stays where it is, because this return skips the
					// pool call at the end.
					return;
				}
				break;
			case CollectibleType.AMMO_BOX:
				player.IncrementMetrics("ammo_boxes_collected","collectibles");
				player.CollectRandomWeaponAmmo();
				break;
			case CollectibleType.SCRAP:
				player.IncrementMetric("collectibles");
				player.CollectScrap(1);
				break;
			case CollectibleType.OBJECTIVE:
				player.IncrementMetrics("objectives_collected","collectibles");
				ObjectiveManager.instance.IncreaseCollectObjective();
				player.CollectObjective(gameObject.name);
				// Objectives are destroyed instead of pooled, through Network.Destroy in a
				// networked game, and the return below skips the pool call.
				if(Network.isClient||Network.isServer)
				{
					Network.Destroy(gameObject);
				}
				else
				{
					GameObject.Destroy(gameObject);
				}

				return;
			}
		}
		else
		{
			// For a PlayerZombie, objectives stay in place and bolts give no scrap but are still
			// pooled. A collider with neither component also reaches the pool return.
			PlayerZombie playerZombie=hit.GetComponent<PlayerZombie>();
			if(playerZombie!=null)
			{
				if(this.CollectibleType==CollectibleType.OBJECTIVE)
				{
					return;
				}
				else if(CollectibleType!=CollectibleType.CROSSBOW_BOLT)
				{
					playerZombie.CollectZombieScrap();
				}
			}
		}

		CollectiblePoolManager.instance.ReturnCollectibleToPool(this);
	}
	
	[RPC]
	public void PrepareCollectibleForPool()
	{
		transform.position=new Vector3(0,0,0);
		renderer.enabled=false;
		collider2D.enabled=false;
		gameObject.SetActive(false);
	}
	
	[RPC]
	public void ResetCollectible(Vector3 position)
	{
		transform.position=position;
		renderer.enabled=true;
		collider2D.enabled=true;
		gameObject.SetActive(true);
	}
}
