using System.Collections;
using UnityEngine;

public class BossZombie : Agent {

    public AudioClip HitSound;
    public BossArmObject RightArm;
    public BossArmObject LeftArm;
    public bool IsReallyDead = false;
    public AudioClip[] BossMoans;

    public override string DestroyedMetricName { get { return "boos_zombie_kills"; } }

    public override void Awake() {
        base.Awake();

        // Change the animation speed of the body of the zombie
        LegsAnimator.speed = 1f;
    }

    public override void OnDestruction() {
        base.OnDestruction();

        // Destroy the arms
        RightArm.OnDestruction();
        LeftArm.OnDestruction();

        // Disable the boss ai controller object
        GetComponent<BossAIController>().enabled = false;
        StartCoroutine(Explode());
        
    }

    public IEnumerator Explode() {
        int moan = Random.Range(0, BossMoans.Length);
        MonoSingleton<AudioManager>.instance.PlayClip(BossMoans[moan], 0.15f);

        float timeCounter = (0.5f);
        int counts = 0;
        while(counts < 10) {
            timeCounter += Time.deltaTime;
            
            if (timeCounter >= .5f) {
                timeCounter = Random.Range(0, .2f);
                counts++;
                Camera.main.GetComponent<CameraShake>().ExplosionShake();

                Vector2 randomOffset = Random.insideUnitCircle * .5f;
                Vector3 offSet = new Vector3(randomOffset.x, randomOffset.y, 0);
                MonoSingleton<ParticlePoolManager>.instance
                    .CreateParticleInstance(ParticleType.EXPLOSION, transform.position + offSet, Quaternion.identity, false);
                MonoSingleton<AudioManager>.instance.PlayBigExplosion(0.2f);
            }

            yield return null;
        }

        IsReallyDead = true;
    }

    // Do different things when the boss zombie is damaged through different ways.
    public override void DoDamage(IDamageDealer damageDealer, int damage) {
        // Don't continue if the zombie is already destroyed
        if (IsDestroyed()) {
            return;
        }

        // Create effects depending on the attack type used
        switch (damageDealer.AttackType) {
            case DamageType.PROJECTILE_DAMAGE:
                MonoSingleton<ParticlePoolManager>.instance.CreateParticleInstance(ParticleType.HIT_EFFECT, damageDealer.Transform.position, damageDealer.Transform.rotation, true);
                MonoSingleton<AudioManager>.instance.PlayClip(HitSound, 0.1f);
                break;
            case DamageType.MELEE_DAMAGE:
                MonoSingleton<ParticlePoolManager>.instance.CreateParticleInstance(ParticleType.HIT_EFFECT, transform.position, transform.rotation, true);
                MonoSingleton<AudioManager>.instance.PlayClip(HitSound, 0.1f);
                break;
            // Explosives do more damage to the boss zombie
            case DamageType.EXPLOSIVE_DAMAGE:
                damage *= 10;
                break;
        }

        Health.Remove(damage);

        // Destroy if the boss zombie is really dead - has no more health
        if (Health.IsEmpty()) {
            OnDestruction();
            damageDealer.RegisterKill(this);
        }
    }

    // Attack a building if the zombie is attacking one.
    public override void DoDamage(int damage) {
        if (Network.isClient) {
            return;
        }

        base.DoDamage(damage);
        MonoSingleton<AudioManager>.instance.PlayClip(HitSound, 0.1f);
    }
}
