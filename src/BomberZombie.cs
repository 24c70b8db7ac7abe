using UnityEngine;

public class BomberZombie : Zombie, IDamageDealer {

    public LayerMask HitLayers;
    public float Radius = 1f;

    public IDamageDealer Attacker { get; set; }
    public Transform Transform { get { return transform; } }
    public DamageType AttackType { get { return DamageType.EXPLOSIVE_DAMAGE; } }
    public int AttackDamage { get { return 10; } }

    /// <summary>
    /// Registers the kill - this zombie never actually attacks meaning this is only needed to
    /// be compatible with whatever kills the zombie.
    /// 
    /// This "passes" this function's call to the zombie's attacker to register it for them
    /// </summary>
    /// <param name="destroyedObject"></param>
    public void RegisterKill(DestructibleObject destroyedObject) {
        if (Attacker != null) {
            Attacker.RegisterKill(destroyedObject);
        }
    }

    // Do different things when this zombie is damaged.
    public override void DoDamage(IDamageDealer damageDealer, int damage) {
        if (IsDestroyed())
            return;

        switch (damageDealer.AttackType) {
            case DamageType.PROJECTILE_DAMAGE:
                MonoSingleton<ParticlePoolManager>.instance.CreateParticleInstance(ParticleType.HIT_EFFECT, damageDealer.Transform.position, damageDealer.Transform.rotation, true);
                MonoSingleton<AudioManager>.instance.PlayClip(Data.HitSound, 0.1f);
                break;
            case DamageType.MELEE_DAMAGE:
                MonoSingleton<ParticlePoolManager>.instance.CreateParticleInstance(ParticleType.HIT_EFFECT, transform.position, transform.rotation, true);
                MonoSingleton<AudioManager>.instance.PlayClip(Data.HitSound, 0.1f);
                break;
            // When this zombie is damaged by fire or another explosive it will explode
            case DamageType.FIRE_DAMAGE:
            case DamageType.EXPLOSIVE_DAMAGE:
                damage *= 10;
                break;
        }

        Health.Remove(damage);
        
        if (Health.IsEmpty()) {
            Attacker = damageDealer;
            OnDestruction();
            damageDealer.RegisterKill(this);
        }
    }

    public override void OnDestruction() {
        // Loop through all nearby entities and do damage to ones that has
        // a DestructibleObject component and to windows
        if (!Network.isClient) {
            Collider2D[] others = Physics2D.OverlapCircleAll(transform.position, Radius, HitLayers);
            foreach (Collider2D other in others) {
                DestructibleObject destObject = other.GetComponent<DestructibleObject>();
                if (destObject != null && !destObject.IsDestroyed()) {
                    // Do special handling on windows
                    if (destObject is Window) {
                        Vector3 offset = (destObject.transform.position - transform.position).normalized;
                        
                        float angle = Vector3.Angle(offset, destObject.transform.right);
                        
                        if (Vector3.Dot(offset, destObject.transform.up) > 0) {
                            angle = 360 - angle; 
                        }
                        
                        ((Window)destObject).SetBrokenSpritePositioning(offset, 
                            Quaternion.Euler(0, 0, destObject.transform.rotation.eulerAngles.z - angle));
                    }

                    destObject.DoDamage(this, AttackDamage);
                }
            }
        }

        // Play explosion effects
        MonoSingleton<AudioManager>.instance.PlayBigExplosion(0.3f);
        MonoSingleton<SingleEffectPoolManager>.instance.CreateEffectInstance(transform.position, transform.rotation);
        MonoSingleton<ParticlePoolManager>.instance.CreateParticleInstance(ParticleType.EXPLOSION, transform.position, transform.rotation, false);
        Camera.main.GetComponent<CameraShake>().ExplosionShake();

        base.OnDestruction();
    }
}
