/*
 * Drives a networked player character with Unity's legacy RPC networking: equipment, skill
 * bonuses, movement, aiming, firing, pickups, damage, metrics and death. Equipment and skill
 * levels come either from the local GlobalData through AssignEquipment or from the FixWeapons RPC.
 * Both paths then run InitAmmo before InitStatsForSkills, because the latter reads the attached
 * weapons' ammo. Each frame the locally owned instance reads input, moves, aims, fires on a
 * cooldown and broadcasts input changes, while copies owned by other peers replay the last inputs
 * they received. Clients send attacks, special items and removal to the server; when the server
 * runs a pickup, damage or metric method for a remote owner, it repeats the same RPC on that
 * owner.
 */
using System;
using UnityEngine;
using Gartelor.Network;
using Gartelor.Metrics;
using System.Collections.Generic;

/// <summary>
/// Relies on Health, Speed, CachedRigidBody2D, LegsAnimator, WalkingHash and IsDestroyed, which
/// come from Agent.
/// </summary>
public class Player : Agent
{
    /// <summary>
    /// Fallback weapon: InitAmmo selects it, and a non-pistol weapon that runs out of ammo switches
    /// back to it before attacking.
    /// </summary>
    public Weapon Pistol { get; set; }

    public Weapon SpecialItem { get; set; }

    public Weapon CurrentWeapon { get; set; }

    /// <summary>
    /// When true, both DoDamage overloads ignore incoming damage unless the amount is exactly 1000.
    /// </summary>
    public bool Invulnable { get; set; }

    /// <summary>
    /// Scales velocity on both owned and remote copies; Awake sets it to 1.
    /// </summary>
    public float MoveSpeedMultiplier { get; set; }
    
    /// <summary>
    /// Scales how fast AttackCounter drains, together with BaseAttackSpeedMult; Awake sets it to 1.
    /// </summary>
    public float AttackSpeedMultiplier { get; set; }
    
    public InputController InputController { get; set; }
    
    /// <summary>
    /// Compared with Network.player throughout to tell the locally controlled instance from copies
    /// owned by other peers.
    /// </summary>
    public NetworkPlayer Owner { get; set; }

    public PlayerZombie ZombiePrefab;

    /// <summary>
    /// Skill levels are checked against thresholds 1 to 4 in InitStatsForSkills, the damage
    /// handlers, CollectBandage and CollectScrap.
    /// </summary>
    public int SmartsSkills { get; set; }

    public int StrengthSkills { get; set; }

    public int QuicknessSkills { get; set; }    
    
    /// <summary>
    /// RegularWeapons, DualWeapons and MeleeWeaponSprite are body sprites chosen by the current
    /// weapon's subclass whenever the weapon changes.
    /// </summary>
    public UnityEngine.Sprite RegularWeapons;
    
    public UnityEngine.Sprite DualWeapons;
    
    public UnityEngine.Sprite MeleeWeaponSprite;
    
    public AudioClip AmmoPickupSound;
    
    public AudioClip ScrapPickupSound;

    public AudioClip PickupHealthSound;

    public AudioClip HitSound;
    
    public AudioClip ObjectivePickUpSound;

    /// <summary>
    /// Grows only on the controlling instance and only while it is not destroyed.
    /// </summary>
    public float TimeAlive;
    
    /// <summary>
    /// Two switchable slots, indices 0 and 1; InitAmmo and the level 1 Smarts bonus expect both
    /// slots to be filled.
    /// </summary>
    public Weapon[] Weapons = new Weapon[2];

    /// <summary>
    /// On the owner this is the previous frame's move input; on remote copies UpdatePlayerInput
    /// sets it.
    /// </summary>
    public Vector2 LastMoveInput = Vector2.zero;

    /// <summary>
    /// Keeps the last non-zero aim, so the facing holds when the aim stick is released.
    /// </summary>
    public Vector2 LastAimInput = Vector2.zero;
    
    public MetricDomain Metrics = new MetricDomain("Player");
    
    /// <summary>
    /// Cooldown until the next shot; Update lowers it by the scaled frame time and fires when it is
    /// at or below zero.
    /// </summary>
    private float AttackCounter;
    
    /// <summary>
    /// Stays null when the hat name is "None"; it is handed to the zombie on removal.
    /// </summary>
    private GameObject Hat;

    public Animator BodyAnimator;

    public SpriteRenderer CachedSpriteRenderer;

    /// <summary>
    /// Quickness level 2 raises this to 1.2; it multiplies with AttackSpeedMultiplier on every
    /// frame.
    /// </summary>
    private float BaseAttackSpeedMult = 1.0f;
    
    public override void Awake()
    {
        AttackSpeedMultiplier = 1.0f;
        MoveSpeedMultiplier = 1.0f;
        base.Awake();
    }
    
    // Calculatae any boosts form skills
    public void InitStatsForSkills()
    {
        // Increase player health by 1
        if (StrengthSkills >= 2)
        {
            // Both the cap and the current health grow by one, so Strength level 2 gives an extra
            // point without healing past it.
            Health.MaxValue += 1;
            Health.Add(1);
        }

        // The tiers are nested: level 2 gives 1.2x attack speed, and level 3 also multiplies Speed
        // by 1.15.
        if (QuicknessSkills >= 2)
        {
            BaseAttackSpeedMult = 1.2f;
            if (QuicknessSkills >= 3)
            {
                Speed *= 1.15f;
            }
        }

        // Smarts tiers: 1 adds one extra pickup of ammo to both slots, 2 adds a special item and
        // enlarges its pickup by one, 4 scales slot pickup sizes by 1.5.
        if (SmartsSkills >= 1)
        {
            Weapons[0].Ammo.AddPickUpQuanity();
            Weapons[1].Ammo.AddPickUpQuanity();
            if (SmartsSkills >= 2)
            {
                SpecialItem.Ammo.Add(1);
                SpecialItem.Ammo.PickUpQuanity += 1;
            }
            if (SmartsSkills >= 4)
            {
                // The result is truncated, so a PickUpQuanity of 5 becomes (int)7.5 = 7, and 1
                // stays at 1.
                Weapons[0].Ammo.PickUpQuanity = (int)((float)Weapons[0].Ammo.PickUpQuanity * 1.5f);
                Weapons[1].Ammo.PickUpQuanity = (int)((float)Weapons[1].Ammo.PickUpQuanity * 1.5f);
            }
            
        }
    }
		
    public void AssignEquipment()
    {
        // Local setup path: the owning player reads its loadout and skills from GlobalData.
        Equipment playerEquipment = Singleton<GlobalData>.Instance.PlayerEquipment;

        // Weapons are attached before InitAmmo, which reads Pistol and hides the slot weapons.
        Pistol = AttachWeapon(playerEquipment.PrimaryWeapon);
        Weapons[0] = AttachWeapon(playerEquipment.Weapon1);
        Weapons[1] = AttachWeapon(playerEquipment.Weapon2);
        SpecialItem = AttachWeapon(playerEquipment.SpecialItem);

        AttachHat(playerEquipment.Hat);
        SmartsSkills = Singleton<GlobalData>.Instance.Skills.SmartsSkills;
        StrengthSkills = Singleton<GlobalData>.Instance.Skills.StrengthSkills;
        QuicknessSkills = Singleton<GlobalData>.Instance.Skills.QuicknessSkills;

        // InitAmmo must come first: InitStatsForSkills then adds to and scales the ammo that
        // InitAmmo has just granted.
        InitAmmo();
        InitStatsForSkills();
    }

    [RPC]
    public void FixWeapons(string pistol, string weapon1, string weapon2, string special, string hat, int smarts, int strength, int quickness)
    {
        Pistol = AttachWeapon(pistol);
        Weapons[0] = AttachWeapon(weapon1);
        Weapons[1] = AttachWeapon(weapon2);
        SpecialItem = AttachWeapon(special);
        AttachHat(hat);
        SmartsSkills = smarts;
        StrengthSkills = strength;
        QuicknessSkills = quickness;

        InitAmmo();
        InitStatsForSkills();
    }

    public Weapon AttachWeapon(string weaponName)
    {
        // Prefabs are loaded by name from Resources; a name with no matching prefab yields null,
        // and the next line then fails.
        GameObject weaponPrefab = Resources.Load(weaponName, typeof(GameObject)) as GameObject;
        // The prefab's own position serves as an offset from the player's current position.
        GameObject weapon = Instantiate(weaponPrefab, transform.position + weaponPrefab.transform.position, weaponPrefab.transform.rotation) as GameObject;

        // Parenting to the body sprite makes the weapon follow the body's position and rotation.
        weapon.transform.parent = CachedSpriteRenderer.transform;
        // Unity gives instances a "(Clone)" suffix; the prefab name is restored because pickup
        // texts display weapon names.
        weapon.name = weaponPrefab.name;

        // Returns null if the prefab has no Weapon component.
        return weapon.GetComponent<Weapon>();
    }

    public void AttachHat(string hatName)
    {
        // "None" means no hat, which leaves Hat unchanged.
        if (hatName == "None"){ return;}
        GameObject hatPrefab = Resources.Load(hatName, typeof(GameObject)) as GameObject;
        Hat = Instantiate(hatPrefab, transform.position + hatPrefab.transform.position, hatPrefab.transform.rotation) as GameObject;
        Hat.transform.parent = CachedSpriteRenderer.transform;
    }

    public void InitAmmo()
    {
        // The pistol becomes current, and the body sprite is matched to its subclass, with
        // DualWeapon checked before MeleeWeapon.
        CurrentWeapon = Pistol;
        if (CurrentWeapon is DualWeapon)
        {
            CachedSpriteRenderer.sprite = DualWeapons;

        }
        else if (CurrentWeapon is MeleeWeapon)
        {
            CachedSpriteRenderer.sprite = MeleeWeaponSprite;
        }
        else
        {
            CachedSpriteRenderer.sprite = RegularWeapons;
        }
        // Each slot weapon gets one pickup's worth of ammo and is hidden until SwitchWeapon
        // activates it.
        foreach (Weapon w in Weapons)
        {
            w.Ammo.AddPickUpQuanity();
            w.gameObject.SetActive(false);
        }
        SpecialItem.Ammo.AddPickUpQuanity();
    }

    // Update is called once per frame
    void Update()
    {
        // Branch for a copy owned by another peer; offline, both Network flags are false, so the
        // local branch runs.
        if ((Network.isClient || Network.isServer) && (Owner != Network.player)) 
        {
            CachedRigidBody2D.velocity = LastMoveInput * Speed * MoveSpeedMultiplier;
            // Atan2 gives the aim angle: an aim of (0,1) yields 90 degrees about Z, and a zero aim
            // yields 0, facing +x.
            float rot_z = Mathf.Atan2(LastAimInput.y, LastAimInput.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(rot_z, Vector3.forward);
            
            if (!IsDestroyed())
            {
                if (LastMoveInput == Vector2.zero)
                {
                    LegsAnimator.SetBool(WalkingHash, false);
                    BodyAnimator.SetBool(WalkingHash, false);
                }
                else
                {
                    LegsAnimator.SetBool(WalkingHash, true);
                    BodyAnimator.SetBool(WalkingHash, true);
                }
            }
            else
            {
                CachedRigidBody2D.velocity = Vector2.zero;
            }
            // Returning here keeps remote copies from reading local input or firing.
            return;
        }

        if (IsDestroyed()) 
        {
            CachedRigidBody2D.velocity = Vector2.zero;
            return;
        }
        
        // Example: a frame of 0.016 s, multiplier 1 and base 1.2 removes 0.0192, so a WeaponDelay
        // of 0.5 elapses in about 0.42 s.
        float adjustedDelta = Time.deltaTime * AttackSpeedMultiplier * BaseAttackSpeedMult;
        
        AttackCounter -= adjustedDelta;
        TimeAlive += Time.deltaTime;

        Vector2 moveDirection = InputController.MoveDirection;
        Vector2 shootDirection = InputController.ShootDirection;

        if (moveDirection == Vector2.zero)
        {
            LegsAnimator.SetBool(WalkingHash, false);
            BodyAnimator.SetBool(WalkingHash, false);
        }
        else
        {
            LegsAnimator.SetBool(WalkingHash, true);
            BodyAnimator.SetBool(WalkingHash, true);
        }
        Vector2 movePos = moveDirection * Speed * MoveSpeedMultiplier;
        CachedRigidBody2D.velocity = movePos;
        if (shootDirection != Vector2.zero)
        {
            float rot_z = Mathf.Atan2(shootDirection.y, shootDirection.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(rot_z, Vector3.forward);
            
            // The cooldown is reset before the request is sent, so a client sends at most one
            // Attack per WeaponDelay.
            if(AttackCounter <= 0.0f)
            {
                AttackCounter = CurrentWeapon.WeaponDelay;
                // Clients only request the attack; the server or an offline game checks ammo and
                // attacks directly.
                if(Network.isClient )
                {
                    networkView.RPC("Attack", RPCMode.Server, transform.rotation);
                }
                else
                {
                    // An empty non-pistol weapon switches to the pistol first, so this same shot
                    // is fired with the pistol.
                    if (CurrentWeapon != Pistol && (!CurrentWeapon.Ammo.HasItem()))
                    {
                        SwtichToPistol();
                    }
                    Attack(transform.rotation);
                }
            }
        }
        else if (AttackCounter <= 0.0f)
        {
            AttackCounter = 0;
        }
        
        // Input is sent only when it changes; while the player is not shooting, the last aim is
        // sent so remote copies keep facing the same way.
        if ((Network.isClient || Network.isServer) && (LastMoveInput != moveDirection || LastAimInput != shootDirection)) 
        {
            if(shootDirection != Vector2.zero)
            {
                networkView.RPC("UpdatePlayerInput", RPCMode.Others, new Vector3(moveDirection.x, moveDirection.y), new Vector3(shootDirection.x, shootDirection.y));
            }
            else
            {
                networkView.RPC("UpdatePlayerInput", RPCMode.Others, new Vector3(moveDirection.x, moveDirection.y), new Vector3(LastAimInput.x, LastAimInput.y));
            }
        }
        
        // Updated after the change check above, which needs the previous frame's values.
        LastMoveInput = moveDirection;
        if (shootDirection != Vector2.zero) 
        {
            LastAimInput = shootDirection;    
        }
    }
    
    [RPC]
    public void UpdatePlayerInput(Vector3 move, Vector3 aim) 
    {
        // The Vector3 arguments are converted to Vector2 on assignment, dropping z.
        LastMoveInput = move;
        LastAimInput = aim;
    }

    [RPC]
    public void Attack(Quaternion rotation)
    {
        // The server does the real attack and tells all other peers to play only the visual
        // FakeAttack.
        if (Network.isServer)
        {
            networkView.RPC("FakeAttack", RPCMode.Others);
        }
        transform.rotation = rotation;
        CurrentWeapon.StartAttack();
    }

    [RPC]
    public void FakeAttack()
    {
        // Only the owner's copy switches to the pistol here, and that switch then broadcasts to
        // the rest.
        if (CurrentWeapon != Pistol && (!CurrentWeapon.Ammo.HasItem()) && Network.player == Owner)
        {
            SwtichToPistol();
        }
        CurrentWeapon.ClientFakeAttack(0.0f);
    }

    [RPC]
    public void SwtichToPistol()
    {
        // Switching also restarts the cooldown at the pistol's WeaponDelay, so a switch costs one
        // full delay.
        CurrentWeapon.gameObject.SetActive(false);
        CurrentWeapon = Pistol;
        CurrentWeapon.gameObject.SetActive(true);
        AttackCounter = CurrentWeapon.WeaponDelay;
        if (CurrentWeapon is DualWeapon)
        {
            CachedSpriteRenderer.sprite = DualWeapons;

        }
        else if (CurrentWeapon is MeleeWeapon)
        {
            CachedSpriteRenderer.sprite = MeleeWeaponSprite;
        }
        else
        {
            CachedSpriteRenderer.sprite = RegularWeapons;
        }
        // Only the owner rebroadcasts; receivers see a different Owner than their own
        // Network.player, so the RPC does not echo back.
        if(Owner == Network.player)
        {
            if (Network.isClient || Network.isServer)
            {
                networkView.RPC("SwtichToPistol", RPCMode.Others);
            }
        }
    }

    [RPC]
    public void SwitchWeapon(int index)
    {
        // Rejects indices outside 0 and 1, and empty slots, which can arrive over the network.
        if (index < 0 || index >= Weapons.Length || Weapons[index] == null)
        {
            return;
        }
        CurrentWeapon.gameObject.SetActive(false);
        CurrentWeapon = Weapons[index];
        CurrentWeapon.gameObject.SetActive(true);
        // As with the pistol switch, a new weapon starts with a full cooldown.
        AttackCounter = CurrentWeapon.WeaponDelay;
        if (CurrentWeapon is DualWeapon)
        {
            CachedSpriteRenderer.sprite = DualWeapons;
        }
        else if (CurrentWeapon is MeleeWeapon)
        {
            CachedSpriteRenderer.sprite = MeleeWeaponSprite;
        }
        else
        {
            CachedSpriteRenderer.sprite = RegularWeapons;
        }
        if (Owner == Network.player)
        {
            if (Network.isClient || Network.isServer)
            {
                networkView.RPC("SwitchWeapon", RPCMode.Others, index);
            }
        }
    }
    
    public void CollectRandomWeaponAmmo()
    {
        // The integer Range excludes the upper bound, so this yields 0 or 1.
        int rand = UnityEngine.Random.Range(0, 2);
        CollectAmmo(rand);
    }

    [RPC]
    public void CollectAmmo(int weaponIndex)
    {
        if (weaponIndex < 0 || weaponIndex >= Weapons.Length || Weapons[weaponIndex] == null)
        {
            return;
        }
        // The sound plays on every instance that runs this, including the server's copy of a
        // remote player.
        MonoSingleton<AudioManager>.instance.PlayClip(AmmoPickupSound, 0.25f);
        Weapons[weaponIndex].Ammo.AddPickUpQuanity();
        // On the server for a remote owner the pickup is forwarded; otherwise the local player
        // sees the floating text.
        if (Network.isServer && Owner != Network.player)
        {
            networkView.RPC("CollectAmmo", Owner, weaponIndex);
        }
        else
        {
            MonoSingleton<FloatingGUIFactory>.instance.CreateFloatingText(Weapons[weaponIndex].name + " Ammo", gameObject);
        }  
    }

    [RPC]
    public void CollectBandage()
    {
        // At full health a bandage turns into 3 scrap instead of healing.
        if (Health.IsFull())
        {
            CollectScrap(3);
        }
        else
        {
            int quanity = 1;
            // Smarts level 3 doubles the heal from 1 to 2.
            if (SmartsSkills >= 3)
            {
                quanity = 2;
            }
            Health.Add(quanity);
            MonoSingleton<AudioManager>.instance.PlayClip(PickupHealthSound, 0.5f);
            if (Network.isServer && Owner != Network.player)
            {
                networkView.RPC("CollectBandage", Owner);
            }
            else
            {
                MonoSingleton<FloatingGUIFactory>.instance.CreateFloatingText("+" + quanity.ToString() + " Health", gameObject);
            }
        }
    }

    [RPC]
    public void CollectScrap(int scrap)
    {
        // Counted on each instance that runs this, so a forwarded pickup is recorded on the server
        // and again on the owner.
        Metrics.IncreaseMetric("scrap_collected", Convert.ToUInt64(scrap));
        MonoSingleton<AudioManager>.instance.PlayClip(ScrapPickupSound, 0.1f);
        // At Quickness level 4 every scrap pickup refreshes both the speed and the attack boosts.
        if (QuicknessSkills >= 4)
        {
            AddSpeedBoost();
            AddAttackBoost();
        }
        if (Network.isServer && Owner != Network.player)
        { 
            networkView.RPC("CollectScrap", Owner, scrap);
        }
        else
        {
            MonoSingleton<FloatingGUIFactory>.instance.CreateFloatingText("+" + scrap.ToString() + " Scrap", gameObject);
        }
    }

    [RPC]
    public void CollectSpecialAmmo()
    {
        SpecialItem.Ammo.AddPickUpQuanity();
        MonoSingleton<AudioManager>.instance.PlayClip(AmmoPickupSound, 0.25f);
        if (Network.isServer && Owner != Network.player)
        {
            networkView.RPC("CollectSpecialAmmo", Owner);
        }
        else
        {
            // Adds an "s" to the item name when a pickup gives more than one.
            if (SpecialItem.Ammo.PickUpQuanity > 1) 
            { 
            	MonoSingleton<FloatingGUIFactory>.instance.CreateFloatingText("+" + SpecialItem.Ammo.PickUpQuanity + " " + SpecialItem.name + "s", gameObject);
            } 
            else 
            { 
            	MonoSingleton<FloatingGUIFactory>.instance.CreateFloatingText("+" + SpecialItem.Ammo.PickUpQuanity + " " + SpecialItem.name, gameObject); 
            }   
        }
    }

    [RPC]
    public void CollectBolt()
    {
        // The current weapon is preferred if it fires crossbow bolts; otherwise the first slot
        // that does gets the bolt, and with none the bolt is ignored silently.
        if(CurrentWeapon is ProjectileShooter && ((ProjectileShooter)CurrentWeapon).ProjectileType == ProjectileType.CROSSBOW_BOLT)
        {
            CurrentWeapon.Ammo.Add(1);

            MonoSingleton<AudioManager>.instance.PlayClip(ScrapPickupSound, 0.1f);

            if (Network.isServer && Owner != Network.player)
            {
                networkView.RPC("CollectBolt", Owner);
            }
            else
            {
                MonoSingleton<FloatingGUIFactory>.instance.CreateFloatingText("+1 Bolt", gameObject);
            }
            return;
        }

        for(int i = 0; i < Weapons.Length; i++)
        {
            if (Weapons[i] is ProjectileShooter && ((ProjectileShooter)Weapons[i]).ProjectileType == ProjectileType.CROSSBOW_BOLT)
            {
                Weapons[i].Ammo.Add(1);

                MonoSingleton<AudioManager>.instance.PlayClip(ScrapPickupSound, 0.1f);

                if (Network.isServer && Owner != Network.player)
                {
                    networkView.RPC("CollectBolt", Owner);
                }
                else
                {
                    MonoSingleton<FloatingGUIFactory>.instance.CreateFloatingText("+1 Bolt", gameObject);
                }
                return;
            }
        }
    }

    /// <summary>
    /// Checks only the two weapon slots, not Pistol or SpecialItem.
    /// </summary>
    public bool HasCrossbow()
    {
        for (int i = 0; i < Weapons.Length; i++)
        {
            if (Weapons[i] is ProjectileShooter && ((ProjectileShooter)Weapons[i]).ProjectileType == ProjectileType.CROSSBOW_BOLT)
            {
               return true;
            }
        }
        return false;
    }

    [RPC]
    public void CollectObjective(string objectiveName)
    {
      
        // Only plays the sound and shows the text; it changes no state here.
        MonoSingleton<AudioManager>.instance.PlayClip(ObjectivePickUpSound, 0.1f);

        if (Network.isServer && Owner != Network.player)
        {
            networkView.RPC("CollectObjective", Owner, objectiveName);
        }
        else
        {
            MonoSingleton<FloatingGUIFactory>.instance.CreateFloatingText("+1 " + objectiveName, gameObject);
        }
    }

    [RPC]
    public override void DoDamage(int damage)
    {
        // Unlike the overload below, this one has no destroyed check before damage is applied.
        if (Invulnable && damage != 1000)
        {
            return;
        }

        base.DoDamage(damage);

        if (Network.isServer && Owner != Network.player)
        {
            networkView.RPC("DoDamage", Owner, damage);
        }
        else
        {
            // The camera shakes only where the hit player is local.
            Camera.main.GetComponent<CameraShake>().HitShake();
        }

        if (HitSound != null)
        {
            MonoSingleton<AudioManager>.instance.PlayClip(HitSound, 0.5f);
        }

        // A survivor gains boosts: Strength 1 an attack boost, Strength 4 also invulnerability,
        // Quickness 1 a speed boost.
        if (!IsDestroyed())
        {
            if (StrengthSkills >= 1)
            {
                AddAttackBoost();
                if (StrengthSkills >= 4)
                {
                    AddInvulnabilityBoost();
                }
            }
            if (QuicknessSkills >= 1)
            {
                AddSpeedBoost();
            }
        }
    }

    /// <summary>
    /// Not an RPC; for a remote owner it forwards through the int overload, which applies the
    /// damage and boosts again on the owner.
    /// </summary>
    public override void DoDamage(IDamageDealer damageDealer, int damage)
    {
        if (IsDestroyed() || (Invulnable && damage != 1000))
        {
            return;
        }
        
        switch (damageDealer.AttackType)
        {
            case DamageType.PROJECTILE_DAMAGE:
                MonoSingleton<ParticlePoolManager>.instance.CreateParticleInstance(ParticleType.HIT_EFFECT, damageDealer.Transform.position, damageDealer.Transform.rotation, true);
                if (HitSound != null)
                {
                    MonoSingleton<AudioManager>.instance.PlayClip(HitSound, 0.5f);
                }

                break;
            case DamageType.MELEE_DAMAGE:
                MonoSingleton<ParticlePoolManager>.instance.CreateParticleInstance(ParticleType.HIT_EFFECT, transform.position, transform.rotation, true);
                if (HitSound != null)
                {
                    MonoSingleton<AudioManager>.instance.PlayClip(HitSound, 0.5f);
                }

                break;
            case DamageType.EXPLOSIVE_DAMAGE:
                
                // Explosive damage is scaled after the invulnerability check, so 100 becomes 1000
                // here yet was already blocked for an invulnerable player.
                damage *= 10; 
                break;
            default:
                break;
        }

        if (Network.isServer && Owner != Network.player)
        {
            networkView.RPC("DoDamage", Owner, damage);
        }
        else
        {
            Camera.main.GetComponent<CameraShake>().HitShake();
        }

        // On the killing hit OnDestruction runs before the kill is credited to the dealer.
        Health.Remove(damage);
        if (Health.IsEmpty())
        {
            OnDestruction();
            damageDealer.RegisterKill(this);
        }
        else
        {
            if (StrengthSkills >= 1)
            {
                AddAttackBoost();
                if (StrengthSkills >= 4)
                {
                    AddInvulnabilityBoost();
                }
            }
            if (QuicknessSkills >= 1)
            {
                AddSpeedBoost();
            }

        }
    }

    [RPC]
    public void IncreaseScore(int enemyType)
    {
       Metrics.IncrementMetric("kills");
        if (Network.isServer && Owner != Network.player)
        {
            networkView.RPC("IncreaseScore", Owner, enemyType);
        }

        // In CAMPAGIN mode kills feed objectives; otherwise the HUD count is updated only for the
        // local owner.
        if (Singleton<GlobalData>.Instance.LevelMode == LevelType.CAMPAGIN)
        {
            MonoSingleton<ObjectiveManager>.instance.IncreaseKillsObjective(enemyType);
        }
        else if (Owner == Network.player)
        {
            MonoSingleton<Hud>.instance.SetKillValue((int)Metrics.GetMetricValue("kills"));
        }
    }

    [RPC]
    public void IncreaseMetric(string metricName, int value)
    {
        // Every metric RPC below follows the same pattern: apply locally, then forward from the
        // server to a remote owner.
        Metrics.IncreaseMetric(metricName, Convert.ToUInt64(value));
        if (Network.isServer && Owner != Network.player)
        {
            networkView.RPC("IncreaseMetric", Owner, metricName, value);
        }
    }

    [RPC]
    public void IncrementMetric(string metricName)
    {
        Metrics.IncrementMetric(metricName);
        if (Network.isServer && Owner != Network.player)
        {
            networkView.RPC("IncrementMetric", Owner, metricName);
        }
    }

    [RPC]
    public void IncrementMetrics(string metricName, string secondaryMetric)
    {
        Metrics.IncrementMetric(metricName);
        Metrics.IncrementMetric(secondaryMetric);
        if (Network.isServer && Owner != Network.player)
        {
            networkView.RPC("IncrementMetrics", Owner, metricName, secondaryMetric);
        }
    }

    [RPC]
    public void UseSpecialItem(Quaternion rotation)
    {
        // A client plays the effect at once and sends its current rotation, so the rotation
        // argument is unused here; the server or an offline game fires only while ammo remains.
        if (Network.isClient)
        {
            SpecialItem.ClientFakeAttack(0.0f);
            networkView.RPC("UseSpecialItem", RPCMode.Server, transform.rotation);
        }
        else if(SpecialItem.Ammo.HasItem())
        {
            transform.rotation = rotation;
            SpecialItem.StartAttack();
        }
    }

    public override void OnDestruction()
    {   
        // A client asks the server to remove it; the server or an offline game removes it
        // directly.
        base.OnDestruction();

        if (Network.isClient)
        {
            networkView.RPC("RemovePlayer", RPCMode.Server);
        }
        else
        {
            RemovePlayer();
        }
        CachedRigidBody2D.velocity = Vector2.zero;
    }

    [RPC]
    public void CompleteLevel()
    {
        // Clearing both inputs stops remote replay, and the owner's input controller is zeroed and
        // disabled.
        collider2D.enabled = false;
        LastAimInput = Vector2.zero;
        LastMoveInput = Vector2.zero;
        if (Owner == Network.player)
        {
            InputController.MoveDirection = Vector2.zero;
            InputController.ShootDirection = Vector2.zero;
            InputController.DisableAll();
        }
        if (Network.isServer && Owner != Network.player)
        {
            networkView.RPC("CompleteLevel", Owner);
        }
    }

    [RPC]
    public void RemovePlayer()
    {
        if (Network.isClient || Network.isServer)
        {
            // Stops the position stream in OnSerializeNetworkView from updating this player.
            networkView.stateSynchronization = NetworkStateSynchronization.Off;
        }

        // The HasPlayer check makes a repeated removal do nothing.
        if (MonoSingleton<PlayerManager>.instance.HasPlayer(this))
        {
            MonoSingleton<PlayerManager>.instance.RemovePlayer(this);

            // Only the server spawns a zombie, and only when others are still alive; TurnToZombie
            // lets other peers' copies of this player link to it by view ID.
            if (MonoSingleton<PlayerManager>.instance.PlayersAlive() && Network.isServer)
            {
                PlayerZombie zombie = Network.Instantiate(ZombiePrefab, transform.position, transform.rotation, 0) as PlayerZombie;
                networkView.RPC("TurnToZombie", RPCMode.Others, zombie.networkView.viewID);
                zombie.Init(this, Hat);
            }
        }
    }

    [RPC]
    public void TurnToZombie(NetworkViewID zombieViewID)
    {
        PlayerZombie zombie = NetworkView.Find(zombieViewID).gameObject.GetComponent<PlayerZombie>();

        LegsAnimator.gameObject.SetActive(false);
        CachedRigidBody2D.velocity = Vector2.zero;
        zombie.Init(this, Hat);
    }

    public void KillPlayer()
    {
        // Calls Agent's DoDamage directly, skipping the invulnerability check, networking and
        // boosts of the override.
        base.DoDamage(10);
    }

    public override void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
    {
        if (stream.isWriting)
        {
            Vector3 pos = transform.position;
            Vector3 vel = CachedRigidBody2D.velocity;
            stream.Serialize(ref pos);
            stream.Serialize(ref vel);
        }
        else
        {
            Vector3 readPos = Vector3.zero;
            Vector3 readVel = Vector3.zero;
            stream.Serialize(ref readPos);
            stream.Serialize(ref readVel);

            // Extrapolates by the message lag: with lag 0.1 s and velocity (2,0) the target is 0.2
            // ahead on x and the blend factor is 0.6; Lerp clamps, so a lag of 0.5 s or more snaps
            // to the target.
            transform.position = Vector3.Lerp(transform.position, readPos + readVel * (float)(Network.time - info.timestamp), 0.5f + (float)(Network.time - info.timestamp));
        }
    }

    [RPC]
    public void AddSpeedBoost()
    {
        // Each boost reuses an existing component by enabling it and resetting its timer, or adds
        // a new one; only the server relays it to others.
        SpeedBoost speedBoost = GetComponent<SpeedBoost>();
        if (speedBoost != null)
        {
            speedBoost.enabled = true;
            speedBoost.ResetTimer();
        }
        else
        {
            gameObject.AddComponent<SpeedBoost>();
        }

      if (Network.isServer)
        {
            networkView.RPC("AddSpeedBoost", RPCMode.Others);    
        }
    }

    [RPC]
    public void AddAttackBoost()
    {
        AttackBoost attackBoost = GetComponent<AttackBoost>();
        if (attackBoost != null)
        {
            attackBoost.enabled = true;
            attackBoost.ResetTimer();
        }
        else
        {
            gameObject.AddComponent<AttackBoost>();
        }

        if (Network.isServer)
        {
            networkView.RPC("AddAttackBoost", RPCMode.Others);
        }
    }

    [RPC]
    public void AddInvulnabilityBoost()
    {
        InvulnerabilityBoost invBoost = GetComponent<InvulnerabilityBoost>();
        if (invBoost != null)
        {
            invBoost.enabled = true;
            invBoost.ResetTimer();
        }
        else
        {
            gameObject.AddComponent<InvulnerabilityBoost>();
        }
        
        if (Network.isServer)
        {
            networkView.RPC("AddInvulnabilityBoost", RPCMode.Others);
        }
    }

    public override void AgentDied()
    {
        // Draws the body under other sprites, forces health to zero and hides the legs.
        collider2D.enabled = false;
        if (CachedRigidBody2D != null)
        {
            CachedRigidBody2D.velocity = Vector2.zero;
            CachedRigidBody2D.angularVelocity = 0.0f;
        }
        CachedSpriteRenderer.sortingOrder = -20;
        
        Health.CurrentValue = 0;
        LegsAnimator.gameObject.SetActive(false);
    }
}
