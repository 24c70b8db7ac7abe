/*
 * Gives networked zombie agents their death, reset and buff handling. OnDestruction applies the
 * death locally through SetDead, has the server repeat it on the other peers by RPC, then leaves a
 * blood splat and maybe a drop. AgentDied turns off collision, motion and the legs and zeroes
 * health; AgentRest reverses this at a new position so the agent can be reused. The buff RPCs add
 * or restart a component, and the server relays them to the other peers.
 */
using UnityEngine;

// Base class for all zombies
public class Agent : DestructibleObject {

    // The animator for the legs
    public Animator LegsAnimator;
    /// <summary>
    /// Static, so every Awake rewrites the same hash, which all agents share.
    /// </summary>
    public static int WalkingHash;
    public Rigidbody2D CachedRigidBody2D;

    // How fast the zombie moves
    public float Speed = 2f;

    public override void Awake() {
        // Set it so the agent is walking
        WalkingHash = Animator.StringToHash("Walking");
        LegsAnimator.SetBool(WalkingHash, true);
        Health.RestoreVitalToFull();
        CachedRigidBody2D = GetComponent<Rigidbody2D>();
    }
    
    public override void OnDestruction() {
        SetDead();

        // Only the server relays the death. On receivers SetDead goes to AgentDied, not
        // OnDestruction, so the death is not sent on again.
        if (Network.isServer)
            networkView.RPC("SetDead", RPCMode.Others);
        
        MonoSingleton<BloodSplatPoolManager>.instance.CreateSplatInstance(transform.position, transform.rotation);
        SpawnCollectable();
    }

    /// <summary>
    /// Drops are rolled only on the server or offline. A 4% roll drops one of the first three
    /// collectible types; otherwise a fresh 10% roll drops scrap, which comes to about 9.6%
    /// overall.
    /// </summary>
    public virtual void SpawnCollectable() {
        if (Network.isClient)
            return;
        
        if (Random.value <= 0.04f)
            MonoSingleton<CollectiblePoolManager>.instance.CreateCollectibleInstance((CollectibleType)Random.Range(0,3), transform.position);
        else if(Random.value <= 0.1f)
            MonoSingleton<CollectiblePoolManager>.instance.CreateCollectibleInstance(CollectibleType.SCRAP, transform.position);
    }

    [RPC]
    public void SetDead() {
        AgentDied();
    }

    public virtual void AgentDied() {
        collider2D.enabled = false;
        
        if (CachedRigidBody2D != null) {
            CachedRigidBody2D.velocity = Vector2.zero;
            CachedRigidBody2D.angularVelocity = 0;
        }
            
        // Pushes the corpse below other sprites; AgentRest sets it back to 40.
        renderer.sortingOrder = -20;
        Health.CurrentValue = 0;
        LegsAnimator.gameObject.SetActive(false);
    }

    [RPC]
    public void ResetAgent(Vector3 position) {
        AgentRest(position);
    }

    public virtual void AgentRest(Vector3 position) {
        collider2D.enabled = true;
        LegsAnimator.gameObject.SetActive(true);
        ((SpriteRenderer)renderer).color = new Color(1, 1, 1, 1);
        renderer.sortingOrder = 40;
        renderer.enabled = true;
        Health.RestoreVitalToFull();
        transform.position = position;
        transform.rotation = Quaternion.identity;

        if (!Network.isClient)
            transform.GetChild(0).gameObject.SetActive(true);

        enabled = true;
        networkView.stateSynchronization = NetworkStateSynchronization.ReliableDeltaCompressed;
    }

    [RPC]
    public void ChangeAlpha(float a) {
        ((SpriteRenderer)renderer).color = new Color(1, 1, 1, a);
    }

    [RPC]
    public void ChangeColor(float r, float g, float b) {
        ((SpriteRenderer)renderer).color = new Color(r, g, b);
    }

    [RPC]
    public void AddInvulnability() {
        // If the buff is already there, it is re-enabled and its timer restarted instead of a
        // second copy being added.
        Invulnerability vul = gameObject.GetComponent<Invulnerability>();
        if (vul != null) {
            vul.enabled = true;
            vul.ResetTimer();
        } else {
            gameObject.AddComponent<Invulnerability>();
        }

        // Clients that receive this RPC don't send it again.
        if (Network.isServer) {
            networkView.RPC("AddInvulnability", RPCMode.Others);
        }
    }

    [RPC]
    public void AddStimmed() {
        Stimmed stim = gameObject.GetComponent<Stimmed>();
        if (stim != null) {
            stim.enabled = true;
            stim.ResetTimer();
        } else {
            gameObject.AddComponent<Stimmed>();
        }

        if (Network.isServer) {
            networkView.RPC("AddStimmed", RPCMode.Others);
        }

    }
}
