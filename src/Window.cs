/*
 * A destructible window that breaks from melee, projectile or explosive hits and takes no fire
 * damage. The killing blow shifts and turns the window before the broken sprite goes on, and the
 * server repeats the break on the other peers by RPC with the same position and rotation.
 */
using UnityEngine;
using System.Collections;

public class Window : DestructibleObject
{
    public Sprite BrokenSprite;

    public override string DestroyedMetricName
    {
        get { return "windows_destroyed"; }
    }

    public void SetBrokenSpritePositioning(Vector3 direction, Quaternion rotation)
    {
        transform.position = transform.position + direction * 0.5f;
        transform.rotation = rotation;
    }

    public override void DoDamage(IDamageDealer damageDealer, int damage)
    {
        if (IsDestroyed())
            return;

        switch (damageDealer.AttackType)
        {
            case DamageType.MELEE_DAMAGE:
            case DamageType.PROJECTILE_DAMAGE:
                {
                    // A blow that will empty health first moves the window half a unit along the
                    // attacker's facing, so DestroyWindow later reads the shifted transform.
                    if (damage >= Health.CurrentValue)
                        SetBrokenSpritePositioning(damageDealer.Transform.right, damageDealer.Transform.rotation);
                    break;
                }
            case DamageType.EXPLOSIVE_DAMAGE:
                {
                    // Explosions are multiplied by ten, so 3 damage removes 30 health.
                    damage *= 10;
                    break;
                }
            case DamageType.FIRE_DAMAGE:
                return;
        }

        Health.Remove(damage);

        if (Health.IsEmpty())
        {
            OnDestruction();
			damageDealer.RegisterKill(this);
        }
    }

    public override void OnDestruction()
    {
        DestroyWindow(transform.position, transform.rotation);

        if (Network.isServer)
        {
            networkView.RPC("DestroyWindow", RPCMode.Others, transform.position, transform.rotation);
        }
    }

    [RPC] public void DestroyWindow(Vector3 position, Quaternion rotation)
    {
        // Removing the collider stops further overlaps and collisions with the broken glass.
        Destroy(collider2D);

        GetComponent<SpriteRenderer>().sprite = BrokenSprite;
        GetComponent<SpriteRenderer>().sortingLayerID = 11;
        transform.position = position;
        transform.rotation = rotation;

        MonoSingleton<AudioManager>.instance.PlayGlassBreak(0.1f);
    }

    public System.Collections.IEnumerator DisableColliderAfterFrame()
    {
      yield return null;
      Destroy(collider2D);
    }
}
