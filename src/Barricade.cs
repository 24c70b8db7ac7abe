using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class Barricade : DestructibleObject {

    // The sprite that replaces the barricaded sprite when the barrcade is destroyed
    public Sprite DestroyedSprite;

    public override void Awake() {
        base.Awake();

        if (!Network.isClient && !Network.isServer && networkView != null) {
            networkView.stateSynchronization = NetworkStateSynchronization.Off;
        }
    }

    /// <summary>
    /// This function is executed when the barricade has been completely destroyed
    /// </summary>
    public override void OnDestruction() {

        // This kills any OnFire effect so that it doesn't remain after the barricade is destroyed.
        OnFire[] onFire = GetComponentsInChildren<OnFire>();
        foreach (OnFire fire in onFire) {
            fire.OnFireEffect.transform.parent = null;
            MonoSingleton<ParticlePoolManager>.instance.ReturnParticleToPool(fire.OnFireEffect);
        }

        if (Network.isServer) {
            networkView.RPC("DestoryBarricade", RPCMode.Others);
        }

        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();

        // Switch the sprites and destroy any components that are not needed anymore
        if (spriteRenderer != null) {
            spriteRenderer.sprite = DestroyedSprite;
            spriteRenderer.sortingLayerID = 12;
            Destroy(rigidbody2D);
            Destroy(this);
            Destroy(collider2D);
        } else {
            Destroy(gameObject);
        }

        // Play the destroyed sound effect.
        MonoSingleton<AudioManager>.instance.PlayBarricadeDestroyed(0.08f);
    }

    [RPC]
    public void DestoryBarricade() {
        OnDestruction();
    }

    public override void DoDamage(IDamageDealer damageDealer, int damage) {
        // Don't continue to do damage if the barricade is destroyed.
        if (IsDestroyed()) {
            return;
        }

        switch (damageDealer.AttackType) {
            case DamageType.EXPLOSIVE_DAMAGE:
                // Explosives do much more damage to the barricade
                damage *= 300;
            break;
        }

        Health.Remove(damage);

        if (Health.IsEmpty()) {
            OnDestruction();
            damageDealer.RegisterKill(this);
        }
    }

    public override void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info) {
        if (stream.isWriting) {
            Vector3 syncPosition = transform.position;
            Quaternion syncRotation = transform.rotation;
            Vector3 syncVelocity = rigidbody2D.velocity;
            float rotationVelocity = rigidbody2D.angularVelocity;

            stream.Serialize(ref syncPosition);
            stream.Serialize(ref syncRotation);
            stream.Serialize(ref syncVelocity);
            stream.Serialize(ref rotationVelocity);

        } else {
            Vector3 syncPosition = Vector3.zero;
            Quaternion syncRotation = Quaternion.identity;
            Vector3 syncVelocty = Vector3.zero;
            float rotationVelocity = 0f;
            stream.Serialize(ref syncPosition);
            stream.Serialize(ref syncRotation);
            stream.Serialize(ref syncVelocty);
            stream.Serialize(ref rotationVelocity);

            rigidbody2D.velocity = syncVelocty;
            rigidbody2D.angularVelocity = rotationVelocity;
            syncPosition += syncVelocty * (float)(Network.time - info.timestamp);

            transform.position = Vector3.Lerp(transform.position, syncPosition, 0.5f + (float)(Network.time - info.timestamp));
            transform.rotation = Quaternion.Lerp(transform.rotation, syncRotation, 0.5f);
        }
    }
}
