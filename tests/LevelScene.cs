// The host's part for a level scene: in Unity the level's scene file and the game's prefabs join these objects;
// here the builder creates them from the project's own classes with the fields the scene and prefabs set. Prefabs
// that Resources.Load finds by name (the player's weapons, special items, hats) are registered under the names the
// saved equipment uses.
using System.Collections.Generic;
using UnityEngine;

public static partial class LevelScene
{
	public const string Name = "Burbs";
	public const int PlayerLayer = 8, ZombieLayer = 9, ObstacleLayer = 10;
	public const int ProjectilesEach = 4;

	// What a level scene holds; Player is the HUD's player once PlayerManager.Start has spawned it.
	public class Level
	{
		public PlayerManager Players;
		public Hud Hud;
		public InputController Input;
		public BetterJoystick DynamicLeft, DynamicRight;
		public FixedJoystick FixedLeft, FixedRight;
		public Camera MainCamera, UICamera;
		public CameraController CameraController;
		public BoxCollider2D Bounds;
		public ProjectilePoolManager Projectiles;
		public ParticlePoolManager Particles;
		public BloodSplatPoolManager Blood;
		public SingleEffectPoolManager Effects;
		public EnemyPoolManager Enemies;
		public CollectiblePoolManager Collectibles;
		public AudioManager Audio;
		public FloatingGUIFactory FloatingText;
		public Player Player { get { return Hud.HUDPlayer; } }
	}

	// Registers the prefabs and the scene, and loads it as LevelLoader would (Application.LoadLevel).
	public static Level Load()
	{
		RegisterPrefabs();
		Level level = null;
		Host.RegisterScene(Name, delegate { level = Build(); });
		Application.LoadLevel(Name);
		return level;
	}

	// Load, then the first frame: PlayerManager.Start spawns the player and the HUD registers it.
	public static Level Start()
	{
		Level level = Load();
		Host.Step(1);
		return level;
	}

	public static Touch Finger(int id, float x, float y, TouchPhase phase)
	{
		Touch touch = new Touch();
		touch.fingerId = id;
		touch.position = new Vector2(x, y);
		touch.phase = phase;
		return touch;
	}

	// Pushes the dynamic right (shoot) stick fully toward (x, y) and keeps it held: touch down, drag (two frames).
	public static void Aim(float x, float y)
	{
		Host.SetTouches(Finger(9, 1000, 360, TouchPhase.Began));
		Host.Step(1);
		Host.SetTouches(Finger(9, 1000 + x * 360, 360 + y * 360, TouchPhase.Moved));
		Host.Step(1);
		Host.SetTouches(Finger(9, 1000 + x * 360, 360 + y * 360, TouchPhase.Stationary));
	}

	// Lifts the shoot finger (one frame).
	public static void StopAiming()
	{
		Host.SetTouches(Finger(9, 1000, 360, TouchPhase.Ended));
		Host.Step(1);
		Host.SetTouches();
	}

	// A zombie of that pool, taken as a spawner takes it.
	public static Zombie TakeZombie(Level level, EnemyType type, Vector3 position)
	{
		return level.Enemies.GrabEnemyInstance(type, position);
	}

	// The pool's projectiles of a type now in flight (enabled).
	public static List<Projectile> Flying(Level level, ProjectileType type)
	{
		List<Projectile> flying = new List<Projectile>();
		foreach (Projectile projectile in level.Projectiles.GetComponentsInChildren<Projectile>(true))
		{
			if (projectile.enabled && projectile.Type == type)
			{
				flying.Add(projectile);
			}
		}
		return flying;
	}

	public static Level Build()
	{
		Level level = new Level();
		GameObject cameraObject = Inactive("Main Camera", null);
		cameraObject.tag = "MainCamera";
		cameraObject.transform.position = new Vector3(0, 0, -10);
		level.MainCamera = cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<CameraShake>();
		level.CameraController = cameraObject.AddComponent<CameraController>();
		GameObject bounds = new GameObject("CameraBounds");
		bounds.transform.position = new Vector3(0, 4, 0);
		level.Bounds = bounds.AddComponent<BoxCollider2D>();
		level.Bounds.size = new Vector2(60, 40);
		level.CameraController.CameraConstraints = level.Bounds;
		level.CameraController.WallBuffer = new Vector2(1, 1);

		GameObject uiCamera = new GameObject("UI Camera");
		level.UICamera = uiCamera.AddComponent<Camera>();
		level.UICamera.orthographicSize = 1;

		GameObject managers = Inactive("Managers", null);
		managers.AddComponent<AudioSource>();
		level.Audio = managers.AddComponent<AudioManager>();
		level.FloatingText = managers.AddComponent<FloatingGUIFactory>();
		level.FloatingText.UICamera = level.UICamera;
		level.FloatingText.FloatingTextPrefab = Prefab("FloatingText");
		Child("Label", level.FloatingText.FloatingTextPrefab).AddComponent<UILabel>();

		level.Projectiles = Inactive("ProjectilePool", null).AddComponent<ProjectilePoolManager>();
		level.Projectiles.ProjectilePools = ProjectilePools();
		level.Particles = Inactive("ParticlePool", null).AddComponent<ParticlePoolManager>();
		level.Particles.ParticlePools = new ParticlePool[5];
		for (int i = 0; i < 5; i++)
		{
			level.Particles.ParticlePools[i] = new ParticlePool();
			level.Particles.ParticlePools[i].PreSpawnCount = 2;
			level.Particles.ParticlePools[i].InstancePrefab = ParticlePrefab("Particle" + i);
		}
		level.Blood = Inactive("BloodPool", null).AddComponent<BloodSplatPoolManager>();
		level.Blood.BloodSplatPool = new BloodSplatInstancePool();
		level.Blood.BloodSplatPool.PreSpawnCount = 3;
		level.Blood.BloodSplatPool.InstancePrefab = Sprite<PooledBloodSplat>("BloodSplat");
		level.Blood.PossibleSprites = new Sprite[] { new Sprite(), new Sprite() };
		level.Effects = Inactive("EffectPool", null).AddComponent<SingleEffectPoolManager>();
		level.Effects.EffectPool = new SingleEffectInstancePool();
		level.Effects.EffectPool.PreSpawnCount = 2;
		level.Effects.EffectPool.InstancePrefab = Sprite<PooledSingleEffect>("Scorch");
		level.Enemies = Inactive("EnemyPool", null).AddComponent<EnemyPoolManager>();
		level.Enemies.EnemyPools = new EnemyInstancePool[4];
		for (int i = 0; i < 4; i++)
		{
			level.Enemies.EnemyPools[i] = new EnemyInstancePool();
			level.Enemies.EnemyPools[i].PreSpawnCount = 2;
			level.Enemies.EnemyPools[i].InstancePrefab = ZombiePrefab(i);
		}
		level.Collectibles = Inactive("CollectiblePool", null).AddComponent<CollectiblePoolManager>();
		level.Collectibles.CollectiblePools = new CollectiblePool[6];
		for (int i = 0; i < 6; i++)
		{
			level.Collectibles.CollectiblePools[i] = new CollectiblePool();
			level.Collectibles.CollectiblePools[i].InstancePrefab = Sprite<Collectiable>("Collectible" + i);
		}

		level.Players = Inactive("PlayerManager", null).AddComponent<PlayerManager>();
		level.Players.PlayerPrefab = PlayerPrefab();
		Child("SpawnPoint1", level.Players.gameObject).transform.position = new Vector3(-2, 1, 0);
		Child("SpawnPoint2", level.Players.gameObject).transform.position = new Vector3(2, 1, 0);

		BuildInput(level);
		BuildHud(level);

		cameraObject.SetActive(true);
		foreach (Component c in new Component[] { managers.transform, level.Projectiles, level.Particles, level.Blood,
			level.Effects, level.Enemies, level.Collectibles, level.Input, level.Players, level.Hud })
		{
			c.gameObject.SetActive(true);
		}
		return level;
	}

	static void BuildInput(Level level)
	{
		level.Input = Inactive("Input", null).AddComponent<InputController>();
		level.DynamicLeft = Stick<BetterJoystick>(level, "DynamicLeftStick");
		level.DynamicRight = Stick<BetterJoystick>(level, "DynamicRightStick");
		level.FixedLeft = Stick<FixedJoystick>(level, "FixedLeftStick");
		level.FixedRight = Stick<FixedJoystick>(level, "FixedRightStick");
		level.DynamicLeft.LeftStick = level.FixedLeft.LeftStick = true;
		level.DynamicLeft.DeadZone = level.DynamicRight.DeadZone = level.FixedLeft.DeadZone = level.FixedRight.DeadZone = 0.05f;
		level.Input.DynamicLeftStick = level.DynamicLeft.gameObject;
		level.Input.DynamicRightStick = level.DynamicRight.gameObject;
		level.Input.FixedLeftStick = level.FixedLeft.gameObject;
		level.Input.FixedRightStick = level.FixedRight.gameObject;
		// The fixed sticks sit in the lower corners of the UI camera's view (3.56 x 2 units).
		level.FixedLeft.transform.position = new Vector3(-1.2f, -0.5f, 0);
		level.FixedRight.transform.position = new Vector3(1.2f, -0.5f, 0);
	}

	static T Stick<T>(Level level, string name) where T : TouchStick
	{
		GameObject stick = Inactive(name, level.Input.gameObject);
		SpriteRenderer anchor = Child("Anchor", stick).AddComponent<SpriteRenderer>();
		SpriteRenderer thumb = Child("Thumb", stick).AddComponent<SpriteRenderer>();
		T component = stick.AddComponent<T>();
		BetterJoystick dynamic = component as BetterJoystick;
		if (dynamic != null)
		{
			dynamic.Anchor = anchor; dynamic.Thumb = thumb; dynamic.InputController = level.Input; dynamic.InputCamera = level.UICamera;
		}
		FixedJoystick fixedStick = component as FixedJoystick;
		if (fixedStick != null)
		{
			fixedStick.Anchor = anchor; fixedStick.Thumb = thumb; fixedStick.InputController = level.Input; fixedStick.InputCamera = level.UICamera;
		}
		return component;
	}

	static void BuildHud(Level level)
	{
		GameObject root = Inactive("HUD", null);
		Hud hud = level.Hud = root.AddComponent<Hud>();
		hud.InputController = level.Input;
		hud.HealthPelletBar = Child("HealthBar", root).AddComponent<HUDPelletBar>();
		hud.HealthPelletBar.PelletPrefab = Prefab("Pellet").AddComponent<UI2DSprite>();
		hud.HealthPelletBar.FullPellet = new Sprite();
		hud.HealthPelletBar.EmptyPellet = new Sprite();
		hud.ObjectiveTextBG = Child("ObjectiveBG", root);
		hud.ObjectiveValue = Child("ObjectiveValue", hud.ObjectiveTextBG).AddComponent<UILabel>();
		hud.StaticObjectiveText = Child("StaticObjectiveText", root).AddComponent<UILabel>();
		GameObject dropDown = Child("ObjectiveText", root);
		dropDown.AddComponent<Animator>();
		hud.ObjectiveText = dropDown.AddComponent<DropDownBar>();
		hud.ObjectiveText.Label = Child("Label", dropDown).AddComponent<UILabel>();
		hud.ObjectiveIcon = Child("ObjectiveIcon", root).AddComponent<UI2DSprite>();
		hud.ObjectiveArrow = Child("ObjectiveArrow", root).AddComponent<ObjectiveArrow>();
		hud.ObjectiveArrow.gameObject.SetActive(false);
		hud.Images.Add(new ObjectiveImage());
		hud.WeaponButtons = new WeaponButton[] { Button<WeaponButton>(root, "WeaponButton1"), Button<WeaponButton>(root, "WeaponButton2") };
		foreach (WeaponButton button in hud.WeaponButtons)
		{
			button.NameLabel = Child("Name", button.gameObject).AddComponent<UILabel>();
			button.AmmoLabel = Child("Ammo", button.gameObject).AddComponent<UILabel>();
			button.Icon = Child("Icon", button.gameObject).AddComponent<SpriteRenderer>();
			button.SelectedColor = new Color(0, 1, 0, 1);
		}
		hud.SpecialButton = Button<SpecialItemButton>(root, "SpecialButton");
		hud.SpecialButton.NameLabl = Child("Name", hud.SpecialButton.gameObject).AddComponent<UILabel>();
		hud.SpecialButton.AmmoLabel = Child("Ammo", hud.SpecialButton.gameObject).AddComponent<UILabel>();
		hud.SpecialButton.Icon = Child("Icon", hud.SpecialButton.gameObject).AddComponent<SpriteRenderer>();
		hud.DamageOverlay = Child("DamageOverlay", root);
		hud.DamageOverlay.SetActive(false);
		hud.DamageOverlay.AddComponent<UIWidget>();
		hud.DamageOverlay.AddComponent<DamageOverlay>();
		hud.WeaponPanel = Child("WeaponPanel", root);
	}

	static T Button<T>(GameObject parent, string name) where T : Component
	{
		GameObject button = Child(name, parent);
		button.AddComponent<UIButton>();
		return button.AddComponent<T>();
	}

	// ---- prefabs ----

	static Dictionary<string, System.Func<GameObject>> Equipment()
	{
		Dictionary<string, System.Func<GameObject>> all = new Dictionary<string, System.Func<GameObject>>();
		all["Softball Bat"] = delegate { return Melee("Softball Bat", "softball_bat_kills"); };
		all["Zomretta 9mm"] = delegate { return Gun<ProjectileShooter>("Zomretta 9mm", ProjectileType.BULLET, "zomretta_9mm_kills", 0.25f, 20).gameObject; };
		all["Blunderbuss"] = delegate { return Gun<WaveProjectileShooter>("Blunderbuss", ProjectileType.BULLET, "blunderbuss_kills", 0.8f, 10).gameObject; };
		all["Taipan 919"] = delegate { return Gun<BurstGun>("Taipan 919", ProjectileType.BULLET, "taipan_919_kills", 0.5f, 30).gameObject; };
		all["Zomtech 86"] = delegate { return MiniGunPrefab(); };
		all["Cacus"] = delegate { return FlamethrowerPrefab(); };
		all["Chainsaw"] = delegate { return ChainsawPrefab(); };
		all["Dual Zomretta"] = delegate { return DualPrefab(); };
		all["DD Crossbow"] = delegate { return Gun<ProjectileShooter>("DD Crossbow", ProjectileType.CROSSBOW_BOLT, "dd_crossbow_kills", 0.6f, 10).gameObject; };
		all["Boomzooka"] = delegate { return Gun<ProjectileShooter>("Boomzooka", ProjectileType.BAZOOKA_SHELL, "boomzooka_kills", 1f, 5).gameObject; };
		all["Scrap & Boom GL"] = delegate { return Gun<ProjectileShooter>("Scrap & Boom GL", ProjectileType.GRENADE_SHELL, "scrap_boom_kills", 1f, 5).gameObject; };
		all["Grenade"] = delegate { return Gun<ProjectileShooter>("Grenade", ProjectileType.GRENADE, "grenade_kills", 1f, 3).gameObject; };
		all["Landmine"] = delegate { return Gun<ProjectileShooter>("Landmine", ProjectileType.MINE, "landmine_kills", 1f, 3).gameObject; };
		all["Molotov"] = delegate { return Gun<ProjectileShooter>("Molotov", ProjectileType.FLAME, "molotov_kills", 1f, 3).gameObject; };
		all["Health Kit"] = delegate { return Item<HealthKit>("Health Kit").gameObject; };
		all["Energy Drink"] = delegate { return Item<Stimulants>("Energy Drink").gameObject; };
		all["Cowboy Hat"] = delegate { GameObject hat = Prefab("Cowboy Hat"); hat.AddComponent<SpriteRenderer>(); return hat; };
		return all;
	}

	public static void RegisterPrefabs()
	{
		foreach (KeyValuePair<string, System.Func<GameObject>> entry in Equipment())
		{
			Host.RegisterPrefab(entry.Key, entry.Value());
		}
	}

	static T Item<T>(string name) where T : Weapon
	{
		GameObject root = Prefab(name);
		root.AddComponent<SpriteRenderer>();
		T item = root.AddComponent<T>();
		item.Ammo = new CharacterInventoryItem();
		item.Ammo.PickUpQuanity = 2;
		item.WeaponDelay = 0.5f;
		return item;
	}

	static T Gun<T>(string name, ProjectileType type, string metric, float delay, int ammo) where T : ProjectileShooter
	{
		T gun = Item<T>(name);
		gun.ProjectileType = type;
		gun.MetricKillName = metric;
		gun.WeaponDelay = delay;
		gun.Ammo.PickUpQuanity = ammo;
		gun.ShootPoint = Child("ShootPoint", gun.gameObject).transform;
		gun.ShootPoint.localPosition = new Vector3(0.4f, 0, 0);
		gun.MuzzleFlashEffect = Child("MuzzleFlash", gun.gameObject);
		gun.MuzzleFlashEffect.SetActive(false);
		return gun;
	}

	static GameObject Melee(string name, string metric)
	{
		MeleeWeapon bat = Item<MeleeWeapon>(name);
		bat.Ammo.Infinite = true;
		bat.Hinge = Child("Hinge", bat.gameObject);
		GameObject attack = Child("AttackCollider", bat.Hinge);
		attack.transform.localPosition = new Vector3(0.3f, 0, 0);
		attack.AddComponent<BoxCollider2D>().isTrigger = true;
		attack.GetComponent<BoxCollider2D>().enabled = false;
		bat.AttackCollider = attack.AddComponent<MeleeAttack>();
		bat.AttackCollider.WeaponKillMetric = metric;
		return bat.gameObject;
	}

	static GameObject MiniGunPrefab()
	{
		MiniGun gun = Gun<MiniGun>("Zomtech 86", ProjectileType.BULLET, "zomtech_86_kills", 0.1f, 100);
		gun.GunAnimator = gun.gameObject.AddComponent<Animator>();
		return gun.gameObject;
	}

	static GameObject FlamethrowerPrefab()
	{
		FlamethrowerV3 gun = Gun<FlamethrowerV3>("Cacus", ProjectileType.FLAMETHROWER_FLAME, "cacus_kills", 0.05f, 100);
		gun.GunTransform = Child("Gun", gun.gameObject).transform;
		return gun.gameObject;
	}

	static GameObject ChainsawPrefab()
	{
		Chainsaw saw = Item<Chainsaw>("Chainsaw");
		saw.Ammo.PickUpQuanity = 20;
		saw.WeaponDelay = 0.1f;
		saw.gameObject.AddComponent<Animator>();
		saw.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
		saw.AudioIdleSource = Child("Idle", saw.gameObject).AddComponent<AudioSource>();
		saw.AudioRevSource = Child("Rev", saw.gameObject).AddComponent<AudioSource>();
		saw.AudioIdleSource.playOnAwake = saw.AudioRevSource.playOnAwake = false;
		return saw.gameObject;
	}

	static GameObject DualPrefab()
	{
		DualWeapon dual = Item<DualWeapon>("Dual Zomretta");
		dual.Ammo.PickUpQuanity = 40;
		dual.WeaponDelay = 0.15f;
		dual.Weapon1 = SubGun(dual.gameObject, "Left", 0.1f);
		dual.Weapon2 = SubGun(dual.gameObject, "Right", -0.1f);
		return dual.gameObject;
	}

	static ProjectileShooter SubGun(GameObject parent, string name, float y)
	{
		GameObject sub = Child(name, parent);
		sub.transform.localPosition = new Vector3(0, y, 0);
		ProjectileShooter gun = sub.AddComponent<ProjectileShooter>();
		gun.Ammo = new CharacterInventoryItem();
		gun.Ammo.Infinite = true;
		gun.MetricKillName = "dual_zomretta_9mm_kills";
		gun.ShootPoint = Child("ShootPoint", sub).transform;
		return gun;
	}

	static Player PlayerPrefab()
	{
		GameObject root = Prefab("Player");
		root.layer = PlayerLayer;
		root.AddComponent<Rigidbody2D>();
		root.AddComponent<CircleCollider2D>();
		root.AddComponent<NetworkView>();
		Player player = root.AddComponent<Player>();
		player.Health = new Vital();
		player.Health.MaxValue = 5;
		player.CachedSpriteRenderer = Child("Body", root).AddComponent<SpriteRenderer>();
		player.BodyAnimator = player.CachedSpriteRenderer.gameObject.AddComponent<Animator>();
		player.LegsAnimator = Child("Legs", root).AddComponent<Animator>();
		player.RegularWeapons = new Sprite();
		player.DualWeapons = new Sprite();
		player.MeleeWeaponSprite = new Sprite();
		return player;
	}

	// Pools 0-2 are the ordinary zombies (2 hits with ZombieAttackFrame), 3 the bomber.
	static Zombie ZombiePrefab(int index)
	{
		GameObject root = Prefab("Zombie" + index);
		root.layer = ZombieLayer;
		root.AddComponent<SpriteRenderer>();
		root.AddComponent<Rigidbody2D>();
		root.AddComponent<CircleCollider2D>();
		root.AddComponent<NetworkView>();
		ZombieData data = root.AddComponent<ZombieData>();
		data.AttackLayerMask = (1 << PlayerLayer) | (1 << ObstacleLayer);
		data.MinHealth = 2;
		data.KilledMetricName = "zombies_killed";
		data.KillMetricName = "zombie_deaths";
		data.DeadSprite = new Sprite();
		data.MoanSounds = new AudioClip[] { new AudioClip(), new AudioClip(), new AudioClip() };
		Zombie zombie = index == 3 ? root.AddComponent<BomberZombie>() : root.AddComponent<Zombie>();
		zombie.Data = data;
		zombie.Health = new Vital();
		zombie.Health.MaxValue = 3;
		zombie.Speed = 1;
		GameObject attack = Child("Attack", root);
		attack.transform.localPosition = new Vector3(0.2f, 0, 0);
		if (index == 2)
		{
			ZombieAttackFrame frame = attack.AddComponent<ZombieAttackFrame>();
			frame.Attacker = zombie; frame.Data = data; frame.AttackFrame = new Sprite();
		}
		else
		{
			ZombieAttack hit = attack.AddComponent<ZombieAttack>();
			hit.Attacker = zombie; hit.Data = data;
		}
		zombie.LegsAnimator = Child("Legs", root).AddComponent<Animator>();
		BomberZombie bomber = zombie as BomberZombie;
		if (bomber != null)
		{
			bomber.HitLayers = (1 << PlayerLayer) | (1 << ZombieLayer) | (1 << ObstacleLayer);
		}
		return zombie;
	}

	static ProjectilePool[] ProjectilePools()
	{
		ProjectilePool[] pools = new ProjectilePool[9];
		pools[(int)ProjectileType.BULLET] = Pool(Body<Projectile>("Bullet"));
		pools[(int)ProjectileType.SHRAPNEL] = Pool(Body<Projectile>("Shrapnel"));
		pools[(int)ProjectileType.CROSSBOW_BOLT] = Pool(Body<CrossbowBolt>("Bolt"));
		Grenade grenade = Body<Grenade>("GrenadeProjectile");
		grenade.Speed = 2;
		grenade.ExplodeTime = 1;
		grenade.Shrapnel = 8;
		pools[(int)ProjectileType.GRENADE] = Pool(grenade);
		Mine mine = Body<Mine>("MineProjectile");
		mine.Speed = 0;
		mine.ExplodeTime = 0.5f;
		mine.Shrapnel = 8;
		pools[(int)ProjectileType.MINE] = Pool(mine);
		pools[(int)ProjectileType.GRENADE_SHELL] = Pool(Body<GrenadeShell>("GrenadeShell"));
		pools[(int)ProjectileType.BAZOOKA_SHELL] = Pool(Body<BazookaShell>("BazookaShell"));
		Flame flame = Body<Flame>("Flame");
		flame.Speed = 1;
		FireTrigger(flame.gameObject);
		pools[(int)ProjectileType.FLAME] = Pool(flame);
		FlamethrowerFlame jet = Body<FlamethrowerFlame>("FlamethrowerFlame");
		jet.Speed = 4;
		jet.ScaleTweener = jet.gameObject.AddComponent<TweenScale>();
		jet.Attack = FireTrigger(jet.gameObject);
		pools[(int)ProjectileType.FLAMETHROWER_FLAME] = Pool(jet);
		return pools;
	}

	static MotolovAttack FireTrigger(GameObject parent)
	{
		GameObject fire = Child("Fire", parent);
		fire.AddComponent<CircleCollider2D>().isTrigger = true;
		return fire.AddComponent<MotolovAttack>();
	}

	static ProjectilePool Pool(Projectile prefab)
	{
		ProjectilePool pool = new ProjectilePool();
		pool.PreSpawnCount = ProjectilesEach;
		pool.InstancePrefab = prefab;
		return pool;
	}

	static T Body<T>(string name) where T : Component
	{
		T component = Sprite<T>(name);
		component.gameObject.AddComponent<Rigidbody2D>();
		component.gameObject.AddComponent<CircleCollider2D>();
		component.gameObject.AddComponent<NetworkView>();
		return component;
	}

	static T Sprite<T>(string name) where T : Component
	{
		GameObject root = Prefab(name);
		root.AddComponent<SpriteRenderer>();
		return root.AddComponent<T>();
	}

	static PooledParticleSystem ParticlePrefab(string name)
	{
		GameObject root = Prefab(name);
		PooledParticleSystem particle = root.AddComponent<PooledParticleSystem>();
		ParticleSystem system = root.GetComponent<ParticleSystem>();
		system.loop = false;
		system.duration = 0.5f;
		return particle;
	}

	// ---- object helpers ----

	public static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		Host.MakePrefab(go);
		return go;
	}

	public static GameObject Child(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	public static GameObject Inactive(string name, GameObject parent)
	{
		GameObject go = parent == null ? new GameObject(name) : Child(name, parent);
		go.SetActive(false);
		return go;
	}
}
