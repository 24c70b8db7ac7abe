/*
 * A Barricade whose damage overlay sprite fades in as health drops after either DoDamage overload.
 * The server mirrors the health fraction to other peers through SetDamageSpritePercent.
 */
using UnityEngine;

public class DestructibleWall : Barricade {

	public SpriteRenderer DamageSprite;
	
	public override void DoDamage(IDamageDealer damageDealer,int damage)
	{
		base.DoDamage(damageDealer,damage);
		SetDamageSpriteAlpha();
	}
	
	public override void DoDamage(int damage)
	{
		base.DoDamage(damage);
		SetDamageSpriteAlpha();
	}
	
	public void SetDamageSpriteAlpha()
	{
		if(Health.IsEmpty())
		{
			DamageSprite.gameObject.SetActive(false);
			return;
		}

		// For example, 5 of 10 health gives 0.5 and an overlay alpha of 0.5. At 0.75 or above, the
		// overlay is left as it is.
		float percent=(float)Health.CurrentValue/Health.MaxValue;
		if(percent<0.75f)
		{
			DamageSprite.gameObject.SetActive(true);
			DamageSprite.color=new Color(1,1,1,1-percent);
		}

		if(Network.isServer)
		{
			networkView.RPC("SetDamageSpritePercent",RPCMode.Others,percent);
		}
	}

	[RPC]
	public void SetDamageSpritePercent(float percent)
	{
		if(percent<0.75f)
		{
			DamageSprite.gameObject.SetActive(true);
			DamageSprite.color=new Color(1,1,1,1-percent);
		}
	}
}
