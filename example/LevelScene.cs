// The host's part for the level scenes: in Unity each level's scene file and the game's prefabs join these objects;
// here they are built from the project's own classes with the fields the scene and prefabs set. Every level holds
// the same layout (LevelScene.Play.cs) and its mode's part: survival levels a WaveManager, campaign levels their
// objectives, the last campaign level the boss. The prefabs Resources.Load finds (weapons, special items, hats) are
// registered under the names the menu's lists and saved equipment use.
using UnityEngine;

public static partial class LevelScene
{
	/// <summary>
	/// Masks are built as 1 &lt;&lt; layer. For example, 1 &lt;&lt; PlayerLayer is 256 and 1
	/// &lt;&lt; ObstacleLayer is 1024. ProjectilesEach is the pre-spawn count for every projectile
	/// pool.
	/// </summary>
	public const int PlayerLayer = 8, ZombieLayer = 9, ObstacleLayer = 10;
	public const int ProjectilesEach = 4;

	// What the scene holds; Player is the HUD's player once spawned.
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
		public NetworkedGameController NetworkGame;
		public ObjectiveManager Objectives;
		public WaveManager Waves;
		public Collectiable Fuel;
		/// <summary>
		/// This throws until BuildHud has set Hud, and it returns whatever Hud.HUDPlayer holds,
		/// which may be nothing before a player spawns.
		/// </summary>
		public Player Player { get { return Hud.HUDPlayer; } }
	}

	// The level scene of that name (a name of the menu's survival or campaign list).
	public static Level Build(string levelName)
	{
		// The order of steps matters here. Pools and players come before NetworkPart, which wires
		// them up. Input comes before the sticks and the HUD, and the HUD comes before Screens.
		// Managers are made inactive and are all woken together before Layout and the mode's part
		// run.
		Level level = new Level();
		GameObject cameraObject = Inactive("Main Camera", null);
		cameraObject.tag = "MainCamera";
		// The main camera sits at z -10, in front of the z 0 plane where every level object is
		// placed.
		cameraObject.transform.position = new Vector3(0, 0, -10);
		level.MainCamera = cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<CameraShake>();
		level.CameraController = cameraObject.AddComponent<CameraController>();
		// The bounds are centred on (0, 4) and sized 60 by 40, so they span x -30 to 30 and y -16
		// to 24. That covers the train's run from -28 to 28 on y -14 and the coaster's top at y
		// 21.
		level.Bounds = new GameObject("CameraBounds").AddComponent<BoxCollider2D>();
		level.Bounds.transform.position = new Vector3(0, 4, 0);
		level.Bounds.size = new Vector2(60, 40);
		level.CameraController.CameraConstraints = level.Bounds;
		level.CameraController.WallBuffer = new Vector2(1, 1);
		level.UICamera = new GameObject("UI Camera").AddComponent<Camera>();
		// An orthographic size of 1 gives a view 2 units high.
		level.UICamera.orthographicSize = 1;

		level.Audio = Manager<AudioManager>();
		// The floating-text factory shares the AudioManager's object and draws through the UI
		// camera.
		level.FloatingText = level.Audio.gameObject.AddComponent<FloatingGUIFactory>();
		level.FloatingText.UICamera = level.UICamera;
		level.FloatingText.FloatingTextPrefab = Prefab("FloatingText");
		Child("Label", level.FloatingText.FloatingTextPrefab).AddComponent<UILabel>();

		level.Projectiles = Manager<ProjectilePoolManager>();
		level.Projectiles.ProjectilePools = ProjectilePools();
		level.Particles = Manager<ParticlePoolManager>();
		// There are five particle pools, each pre-spawning 2 non-looping bursts of 0.5 seconds.
		level.Particles.ParticlePools = new ParticlePool[5];
		for (int i = 0; i < 5; i++)
		{
			PooledParticleSystem particle = Prefab("Particle" + i).AddComponent<PooledParticleSystem>();
			particle.GetComponent<ParticleSystem>().loop = false;
			particle.GetComponent<ParticleSystem>().duration = 0.5f;
			level.Particles.ParticlePools[i] = Pool<ParticlePool>(particle, 2);
		}
		level.Blood = Manager<BloodSplatPoolManager>();
		// The blood pool pre-spawns 3 splats and the effect pool pre-spawns 2.
		level.Blood.BloodSplatPool = Pool<BloodSplatInstancePool>(Sprite<PooledBloodSplat>("BloodSplat"), 3);
		level.Blood.PossibleSprites = new Sprite[] { new Sprite() };
		level.Effects = Manager<SingleEffectPoolManager>();
		level.Effects.EffectPool = Pool<SingleEffectInstancePool>(Sprite<PooledSingleEffect>("Scorch"), 2);
		level.Enemies = Manager<EnemyPoolManager>();
		level.Enemies.EnemyPools = new EnemyInstancePool[4];
		for (int i = 0; i < 4; i++)
			level.Enemies.EnemyPools[i] = Pool<EnemyInstancePool>(ZombiePrefab(i), 2);
		level.Collectibles = Manager<CollectiblePoolManager>();
		level.Collectibles.CollectiblePools = new CollectiblePool[6];
		for (int i = 0; i < 6; i++)
		{
			level.Collectibles.CollectiblePools[i] = Pool<CollectiblePool>(Sprite<Collectiable>("Collectible" + i), 1);
			// Pool i holds collectibles of type (CollectibleType)i. Layout draws its pick-ups from
			// pools 0 to 2.
			level.Collectibles.CollectiblePools[i].InstancePrefab.CollectibleType = (CollectibleType)i;
			level.Collectibles.CollectiblePools[i].InstancePrefab.gameObject.AddComponent<NetworkView>();
		}

		// Four spawn points, as many players as a lobby holds.
		level.Players = Manager<PlayerManager>();
		level.Players.PlayerPrefab = PlayerPrefab();
		// The zombie that a dead player turns into is stored on the player prefab itself.
		level.Players.PlayerPrefab.ZombiePrefab = PlayerZombiePrefab();
		// The four spawn points sit at (±2, ±1) around the origin.
		Child("SpawnPoint1", level.Players.gameObject).transform.position = new Vector3(-2, 1, 0);
		Child("SpawnPoint2", level.Players.gameObject).transform.position = new Vector3(2, 1, 0);
		Child("SpawnPoint3", level.Players.gameObject).transform.position = new Vector3(-2, -1, 0);
		Child("SpawnPoint4", level.Players.gameObject).transform.position = new Vector3(2, -1, 0);
		// NetworkPart reads Players, Blood, Particles and Effects, so it has to run after they are
		// made.
		NetworkPart(level);

		level.Input = Manager<InputController>();
		// The dynamic sticks start at the origin. The fixed sticks sit at x ±1.2 and y -0.5. In a
		// view 3.56 wide and 2 high (half sizes 1.78 and 1), that leaves 0.58 to the side edge and
		// 0.5 to the bottom edge.
		level.DynamicLeft = Stick<BetterJoystick>(level, "DynamicLeftStick", 0, 0);
		level.DynamicRight = Stick<BetterJoystick>(level, "DynamicRightStick", 0, 0);
		level.FixedLeft = Stick<FixedJoystick>(level, "FixedLeftStick", -1.2f, -0.5f);
		level.FixedRight = Stick<FixedJoystick>(level, "FixedRightStick", 1.2f, -0.5f);
		// Only the left sticks are flagged. The right sticks keep the component's default.
		level.DynamicLeft.LeftStick = level.FixedLeft.LeftStick = true;
		level.Input.DynamicLeftStick = level.DynamicLeft.gameObject;
		level.Input.DynamicRightStick = level.DynamicRight.gameObject;
		level.Input.FixedLeftStick = level.FixedLeft.gameObject;
		level.Input.FixedRightStick = level.FixedRight.gameObject;
		// Screens reads level.Hud, so BuildHud has to run first.
		BuildHud(level);
		Screens(level);

		// The camera and each manager are woken only after all their fields are wired. The retry
		// screen, the menus and the loader are not in this list and stay inactive.
		cameraObject.SetActive(true);
		foreach (Component c in new Component[] { level.Audio, level.Projectiles, level.Particles, level.Blood,
			level.Effects, level.Enemies, level.Collectibles, level.NetworkGame, level.Input, level.Players, level.Hud })
			c.gameObject.SetActive(true);
		// Layout runs after the pools exist because its pick-up list reads the collectible pools.
		Layout(level);
		// Any name starting with "Campaign" gets objectives. The boss is added only when the name
		// is "Campaign" followed by CampaignLevels, so 5 would give "Campaign5". Every other name
		// gets a WaveManager with areas at (0, 20), (20, 0) and (-20, 0).
		if (levelName.StartsWith("Campaign"))
		{
			Campaign(level, levelName == "Campaign" + MainMenuScene.CampaignLevels);
		}
		else
		{
			level.Waves = Spawner<WaveManager>(new Vector3(0, 20, 0), new Vector3(20, 0, 0), new Vector3(-20, 0, 0));
			level.Waves.gameObject.SetActive(true);
		}
		return level;
	}

	static T Manager<T>() where T : Component
	{
		// Manager makes an inactive root object named after the type, such as "AudioManager", and
		// adds the component to it.
		return Inactive(typeof(T).Name, null).AddComponent<T>();
	}

	// A stick on the UI camera's view (3.56 x 2 units); the fixed ones sit in its lower corners.
	static T Stick<T>(Level level, string name, float x, float y) where T : TouchStick
	{
		// Each stick is an inactive child of the input controller's object.
		GameObject stick = Inactive(name, level.Input.gameObject);
		stick.transform.position = new Vector3(x, y, 0);
		T component = stick.AddComponent<T>();
		// The fields are bound by name at run time through dynamic. A T without Anchor, Thumb,
		// InputController, InputCamera or DeadZone throws a RuntimeBinderException here instead of
		// failing to compile.
		dynamic fields = component;
		fields.Anchor = Child("Anchor", stick).AddComponent<SpriteRenderer>();
		fields.Thumb = Child("Thumb", stick).AddComponent<SpriteRenderer>();
		fields.InputController = level.Input;
		fields.InputCamera = level.UICamera;
		fields.DeadZone = 0.05f;
		return component;
	}

	static void BuildHud(Level level)
	{
		// The HUD root starts inactive. Build wakes it together with the managers.
		GameObject root = Inactive("HUD", null);
		Hud hud = level.Hud = root.AddComponent<Hud>();
		hud.InputController = level.Input;
		hud.HealthPelletBar = Child("HealthBar", root).AddComponent<HUDPelletBar>();
		hud.HealthPelletBar.PelletPrefab = Prefab("Pellet").AddComponent<UI2DSprite>();
		hud.HealthPelletBar.FullPellet = new Sprite();
		hud.HealthPelletBar.EmptyPellet = new Sprite();
		hud.ObjectiveTextBG = Child("ObjectiveBG", root);
		hud.ObjectiveValue = Child("ObjectiveValue", hud.ObjectiveTextBG).AddComponent<UILabel>();
		GameObject dropDown = Child("ObjectiveText", root);
		dropDown.AddComponent<Animator>();
		hud.ObjectiveText = dropDown.AddComponent<DropDownBar>();
		hud.ObjectiveText.Label = Child("Label", dropDown).AddComponent<UILabel>();
		hud.ObjectiveIcon = Child("ObjectiveIcon", root).AddComponent<UI2DSprite>();
		hud.ObjectiveArrow = Child("ObjectiveArrow", root).AddComponent<ObjectiveArrow>();
		// The objective arrow starts hidden.
		hud.ObjectiveArrow.gameObject.SetActive(false);
		// The objective icons: none (0) and the counted objectives' one (1).
		hud.Images.Add(new ObjectiveImage());
		hud.Images.Add(new ObjectiveImage());
		// Only image 1 gets a sprite. Image 0 is left without one.
		hud.Images[1].Image = NewSprite();
		hud.WeaponButtons = new WeaponButton[] { Button<WeaponButton>(root, "WeaponButton1"), Button<WeaponButton>(root, "WeaponButton2") };
		foreach (WeaponButton button in hud.WeaponButtons)
			button.NameLabel = button.transform.GetChild(0).GetComponent<UILabel>();
		hud.SpecialButton = Button<SpecialItemButton>(root, "SpecialButton");
		hud.SpecialButton.NameLabl = hud.SpecialButton.transform.GetChild(0).GetComponent<UILabel>();
		hud.DamageOverlay = Child("DamageOverlay", root);
		hud.DamageOverlay.SetActive(false);
		// The damage overlay starts inactive, with a UIWidget and a DamageOverlay on it.
		hud.DamageOverlay.AddComponent<UIWidget>();
		hud.DamageOverlay.AddComponent<DamageOverlay>();
		hud.WeaponPanel = Child("WeaponPanel", root);
	}

	// A HUD button with its name label (first child), ammo label and icon.
	static T Button<T>(GameObject parent, string name) where T : Component
	{
		GameObject button = Child(name, parent);
		button.AddComponent<UIButton>();
		Child("Name", button).AddComponent<UILabel>();
		// AmmoLabel and Icon are bound by name at run time. Returning the dynamic value converts
		// it back to T.
		dynamic fields = button.AddComponent<T>();
		fields.AmmoLabel = Child("Ammo", button).AddComponent<UILabel>();
		fields.Icon = Child("Icon", button).AddComponent<SpriteRenderer>();
		return fields;
	}

	// A spawner with a small SpawnArea at each position, inactive so its fields can be set.
	public static T Spawner<T>(params Vector3[] areas) where T : MonoBehaviour
	{
		// The spawner inherits Manager's inactive root, so callers set its fields before
		// activating it.
		T spawner = Manager<T>();
		foreach (Vector3 position in areas)
		{
			GameObject area = Child("SpawnArea", spawner.gameObject);
			area.transform.position = position;
			// Each spawn area's BoxCollider2D is shrunk to 0.2 by 0.2.
			area.AddComponent<SpawnArea>().GetComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
		}
		return spawner;
	}

	// The boss (health 20) with its AI and two shooting arms (health 2), inactive.
	public static BossZombie Boss(Vector3 position)
	{
		GameObject root = Inactive("Boss", null);
		root.layer = ZombieLayer;
		root.transform.position = position;
		root.AddComponent<SpriteRenderer>();
		root.AddComponent<Rigidbody2D>();
		root.AddComponent<CircleCollider2D>();
		BossZombie boss = root.AddComponent<BossZombie>();
		boss.Health = new Vital();
		boss.Health.MaxValue = 20;
		// The same one-clip array serves as the boss's moans and as its AI's laughs.
		boss.BossMoans = new AudioClip[] { new AudioClip() };
		boss.LegsAnimator = Child("Legs", root).AddComponent<Animator>();
		BossAIController ai = root.AddComponent<BossAIController>();
		ai.BossComponent = boss;
		ai.BossLaughs = boss.BossMoans;
		// BossArm decides which side an arm is on from the sign of y, so +0.5 becomes LeftArm and
		// -0.5 becomes RightArm.
		ai.LeftArm = BossArm(boss, "LeftArm", 0.5f);
		ai.RightArm = BossArm(boss, "RightArm", -0.5f);
		return boss;
	}

	static BossArmController BossArm(BossZombie boss, string name, float y)
	{
		GameObject arm = Child(name, boss.gameObject);
		arm.transform.localPosition = new Vector3(0, y, 0);
		arm.AddComponent<SpriteRenderer>();
		arm.AddComponent<BoxCollider2D>();
		BossArmObject part = arm.AddComponent<BossArmObject>();
		part.Health = new Vital();
		part.Health.MaxValue = 2;
		// The broken arm is an inactive child of the boss root, not of the arm.
		part.BrokenArm = Inactive(name + "Broken", boss.gameObject);
		BossProjectileShooter shooter = arm.AddComponent<BossProjectileShooter>();
		shooter.ShootPoint = Child("ShootPoint", arm).transform;
		// Each call makes a new BossProjectile prefab, so the two arms get separate prefabs.
		shooter.ProjectilePrefab = Body<BossProjectile>("BossProjectile");
		// A y of 0 or below goes to RightArm.
		if (y > 0)
			boss.LeftArm = part;
		else
			boss.RightArm = part;
		return arm.AddComponent<BossArmController>();
	}

	// Each weapon, special item and hat of the menu's lists, registered under the name saved equipment uses.
	public static void RegisterPrefabs()
	{
		// Each Item or Gun call registers its prefab under the name given, with the shot delay
		// first and the ammo pick-up quantity second.
		Melee("Softball Bat", "softball_bat_kills");
		Chainsaw saw = Item<Chainsaw>("Chainsaw", 0.1f, 20);
		saw.gameObject.AddComponent<Animator>();
		saw.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
		saw.AudioIdleSource = Child("Idle", saw.gameObject).AddComponent<AudioSource>();
		saw.AudioRevSource = Child("Rev", saw.gameObject).AddComponent<AudioSource>();
		Gun<ProjectileShooter>("Zomretta 9mm", ProjectileType.BULLET, "zomretta_9mm_kills", 0.25f, 20);
		Gun<WaveProjectileShooter>("Blunderbuss", ProjectileType.BULLET, "blunderbuss_kills", 0.8f, 10);
		Gun<BurstGun>("Taipan 919", ProjectileType.BULLET, "taipan_919_kills", 0.5f, 30);
		MiniGun minigun = Gun<MiniGun>("Zomtech 86", ProjectileType.BULLET, "zomtech_86_kills", 0.1f, 100);
		minigun.GunAnimator = minigun.gameObject.AddComponent<Animator>();
		FlamethrowerV3 flamethrower = Gun<FlamethrowerV3>("Cacus", ProjectileType.FLAMETHROWER_FLAME, "cacus_kills", 0.05f, 100);
		flamethrower.GunTransform = Child("Gun", flamethrower.gameObject).transform;
		// The dual weapon carries 40 pick-up ammo itself. Its two sub-guns at y ±0.1 have infinite
		// ammo and are not registered.
		DualWeapon dual = Item<DualWeapon>("Dual Zomretta", 0.15f, 40);
		dual.Weapon1 = SubGun(dual.gameObject, "Left", 0.1f);
		dual.Weapon2 = SubGun(dual.gameObject, "Right", -0.1f);
		Gun<ProjectileShooter>("DD Crossbow", ProjectileType.CROSSBOW_BOLT, "dd_crossbow_kills", 0.6f, 10);
		Gun<ProjectileShooter>("Boomzooka", ProjectileType.BAZOOKA_SHELL, "boomzooka_kills", 1f, 5);
		Gun<ProjectileShooter>("Scrap & Boom GL", ProjectileType.GRENADE_SHELL, "scrap_boom_kills", 1f, 6);
		Gun<ProjectileShooter>("Grenade", ProjectileType.GRENADE, "grenade_kills", 1f, 3);
		Gun<ProjectileShooter>("Landmine", ProjectileType.MINE, "landmine_kills", 1f, 3);
		Gun<ProjectileShooter>("Molotov", ProjectileType.FLAME, "molotov_kills", 1f, 3);
		Item<HealthKit>("Health Kit", 0.5f, 2);
		Item<Stimulants>("Energy Drink", 0.5f, 2);
		foreach (string id in InAppPurchasingManager.HAT_BUY_IDS)
		{
			// The prefab's name, which is also its registered name, is the buy ID with its first
			// eight characters dropped. An ID shorter than eight characters makes Substring throw.
			GameObject hat = Prefab(id.Substring(8));
			hat.AddComponent<SpriteRenderer>().sprite = NewSprite();
			// Hats sit 0.4 units above their origin.
			hat.transform.position = new Vector3(0, 0.4f, 0);
			Host.RegisterPrefab(hat.name, hat);
		}
	}

	public static Sprite NewSprite()
	{
		Sprite sprite = new Sprite();
		// Every sprite made here has a 64 by 32 texture rectangle.
		sprite.textureRect = new Rect(0, 0, 64, 32);
		return sprite;
	}

	static T Item<T>(string name, float delay, int ammo) where T : Weapon
	{
		T item = Sprite<T>(name);
		item.GetComponent<SpriteRenderer>().sprite = NewSprite();
		// The prefab is registered before its ammo and delay are set. Both refer to the same
		// object, so the registry sees the final values.
		Host.RegisterPrefab(name, item.gameObject);
		item.Ammo = new CharacterInventoryItem();
		item.Ammo.PickUpQuanity = ammo;
		item.WeaponDelay = delay;
		return item;
	}

	static T Gun<T>(string name, ProjectileType type, string metric, float delay, int ammo) where T : ProjectileShooter
	{
		T gun = Item<T>(name, delay, ammo);
		gun.ProjectileType = type;
		gun.MetricKillName = metric;
		// Every gun shoots from a point 0.4 units ahead of it. Its muzzle flash child starts
		// inactive.
		gun.ShootPoint = Child("ShootPoint", gun.gameObject).transform;
		gun.ShootPoint.localPosition = new Vector3(0.4f, 0, 0);
		gun.MuzzleFlashEffect = Child("MuzzleFlash", gun.gameObject);
		gun.MuzzleFlashEffect.SetActive(false);
		return gun;
	}

	static MeleeWeapon Melee(string name, string metric)
	{
		// The bat's ammo quantity is 0 but marked infinite.
		MeleeWeapon bat = Item<MeleeWeapon>(name, 0.5f, 0);
		bat.Ammo.Infinite = true;
		bat.Hinge = Child("Hinge", bat.gameObject);
		GameObject attack = Child("AttackCollider", bat.Hinge);
		attack.transform.localPosition = new Vector3(0.3f, 0, 0);
		// The attack collider is a trigger 0.3 units out from the hinge, and it starts disabled.
		BoxCollider2D box = attack.AddComponent<BoxCollider2D>();
		box.isTrigger = true;
		box.enabled = false;
		bat.AttackCollider = attack.AddComponent<MeleeAttack>();
		bat.AttackCollider.WeaponKillMetric = metric;
		return bat;
	}

	static ProjectileShooter SubGun(GameObject parent, string name, float y)
	{
		GameObject sub = Child(name, parent);
		sub.transform.localPosition = new Vector3(0, y, 0);
		ProjectileShooter gun = sub.AddComponent<ProjectileShooter>();
		gun.Ammo = new CharacterInventoryItem();
		gun.Ammo.Infinite = true;
		// Both sub-guns report their kills under the same metric.
		gun.MetricKillName = "dual_zomretta_9mm_kills";
		gun.ShootPoint = Child("ShootPoint", sub).transform;
		return gun;
	}

	static Player PlayerPrefab()
	{
		// Body gives the player a rigidbody, a circle collider and a NetworkView. Its maximum
		// health is 5.
		Player player = Body<Player>("Player");
		player.gameObject.layer = PlayerLayer;
		player.Health = new Vital();
		player.Health.MaxValue = 5;
		player.CachedSpriteRenderer = Child("Body", player.gameObject).AddComponent<SpriteRenderer>();
		// The body animator shares the "Body" child with the cached sprite renderer.
		player.BodyAnimator = player.CachedSpriteRenderer.gameObject.AddComponent<Animator>();
		player.LegsAnimator = Child("Legs", player.gameObject).AddComponent<Animator>();
		player.RegularWeapons = new Sprite();
		player.DualWeapons = new Sprite();
		player.MeleeWeaponSprite = new Sprite();
		return player;
	}

	// Pools 0-2 are the ordinary zombies (health 2; pool 2 bites with ZombieAttackFrame), 3 the bomber.
	static Zombie ZombiePrefab(int index)
	{
		// Index 3 makes a BomberZombie named "Bomber". Indexes 0 to 2 make plain zombies named
		// "Zombie0" to "Zombie2".
		Zombie zombie = index == 3 ? Body<BomberZombie>("Bomber") : Body<Zombie>("Zombie" + index);
		GameObject root = zombie.gameObject;
		root.layer = ZombieLayer;
		ZombieData data = zombie.Data = root.AddComponent<ZombieData>();
		// The mask covers players and obstacles: 256 | 1024 = 1280.
		data.AttackLayerMask = (1 << PlayerLayer) | (1 << ObstacleLayer);
		data.MinHealth = 2;
		data.KilledMetricName = index == 3 ? "bomber_zombie_kills" : "regular_zombie_kills";
		data.KillMetricName = "zombie_bite_deaths";
		data.DeadSprite = new Sprite();
		data.MoanSounds = new AudioClip[] { new AudioClip() };
		zombie.Health = new Vital();
		// Each zombie's Vital is capped at 3, while Data.MinHealth is 2.
		zombie.Health.MaxValue = 3;
		zombie.Speed = 1;
		GameObject attack = Child("Attack", root);
		attack.transform.localPosition = new Vector3(0.3f, 0, 0);
		// Pool 2 gets a ZombieAttackFrame and the others get a ZombieAttack. Attacker, Data and,
		// for pool 2, AttackFrame are bound by name at run time.
		dynamic bite = index == 2 ? (Component)attack.AddComponent<ZombieAttackFrame>() : attack.AddComponent<ZombieAttack>();
		bite.Attacker = zombie;
		bite.Data = data;
		if (index == 2)
			bite.AttackFrame = new Sprite();
		zombie.LegsAnimator = Child("Legs", root).AddComponent<Animator>();
		if (index == 3)
			((BomberZombie)zombie).HitLayers = (1 << PlayerLayer) | (1 << ZombieLayer) | (1 << ObstacleLayer);
		return zombie;
	}

	static ProjectilePool[] ProjectilePools()
	{
		Grenade grenade = Body<Grenade>("GrenadeProjectile");
		grenade.Speed = 2;
		grenade.ExplodeTime = 1;
		grenade.Shrapnel = 8;
		Mine mine = Body<Mine>("MineProjectile");
		mine.Speed = 0;
		mine.ExplodeTime = 0.5f;
		mine.Shrapnel = 8;
		// The mine does not move, and its collider is a trigger.
		mine.collider2D.isTrigger = true;
		Flame flame = Body<Flame>("Flame");
		flame.Speed = 1;
		FireTrigger(flame.gameObject);
		FlamethrowerFlame jet = Body<FlamethrowerFlame>("FlamethrowerFlame");
		jet.Speed = 4;
		jet.ScaleTweener = jet.gameObject.AddComponent<TweenScale>();
		jet.Attack = FireTrigger(jet.gameObject);
		// In ProjectileType order.
		Projectile[] prefabs = { Body<Projectile>("Bullet"), Body<Projectile>("Shrapnel"), Body<CrossbowBolt>("Bolt"), grenade, mine,
			Body<GrenadeShell>("GrenadeShell"), Body<BazookaShell>("BazookaShell"), flame, jet };
		// Assuming the array follows ProjectileType order, this is the sixth entry, the
		// GrenadeShell, which gets a drag of 2.
		prefabs[(int)ProjectileType.GRENADE_SHELL].rigidbody2D.drag = 2;
		ProjectilePool[] pools = new ProjectilePool[prefabs.Length];
		for (int i = 0; i < prefabs.Length; i++)
			pools[i] = Pool<ProjectilePool>(prefabs[i], ProjectilesEach);
		return pools;
	}

	static MotolovAttack FireTrigger(GameObject parent)
	{
		GameObject fire = Child("Fire", parent);
		// The fire is a trigger circle on a child. Molotov flames and flamethrower jets both use
		// it.
		fire.AddComponent<CircleCollider2D>().isTrigger = true;
		return fire.AddComponent<MotolovAttack>();
	}

	// A pool of the game's pool classes (InstancePrefab, PreSpawnCount).
	static P Pool<P>(Component prefab, int count) where P : new()
	{
		// Fields are set by name through dynamic. Casting the prefab to dynamic binds the
		// assignment to InstancePrefab's actual type at run time, so a component of the wrong type
		// throws there.
		dynamic pool = new P();
		pool.InstancePrefab = (dynamic)prefab;
		pool.PreSpawnCount = count;
		return pool;
	}

	static T Body<T>(string name) where T : Component
	{
		// Body adds a rigidbody, a circle collider and a NetworkView on top of Sprite's renderer.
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

	public static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		Host.MakePrefab(go);
		return go;
	}

	public static GameObject Child(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		// Setting the parent keeps the world position, so the local position is then reset and the
		// child sits exactly on its parent.
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	public static GameObject Inactive(string name, GameObject parent)
	{
		// With no parent the object is a scene root, otherwise it is a child at the parent's
		// position. In both cases it is deactivated before it is returned.
		GameObject go = parent == null ? new GameObject(name) : Child(name, parent);
		go.SetActive(false);
		return go;
	}
}
