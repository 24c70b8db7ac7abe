// A level scene's parts for playing it (jobs 20-27): the HUD's screens, objectives, hazards, the player's shots.
using UnityEngine;

public static partial class LevelScene
{
	public const string MainMenuLevel = "Main Menu", NextLevel = "Burbs 2";

	// Loads the level with its screens and what `extra` adds, as LevelLoader would, and plays the first frame.
	public static Level Play(System.Action<Level> extra)
	{
		GlobalData global = Singleton<GlobalData>.Instance;
		if (!GlobalData.StatsLoaded)
			global.LoadData();
		if (global.SelectedLevelData == null)
			Choose(LevelType.SURVIVAL, 0, 10);
		RegisterPrefabs();
		Level level = null;
		System.Action build = delegate
		{
			level = Current = Build();
			Screens(level);
			if (extra != null)
				extra(level);
		};
		Host.RegisterScene(Name, build);
		Host.RegisterScene(NextLevel, build);
		Host.RegisterScene(MainMenuLevel, delegate { MainMenuScene.Build(); });
		Application.LoadLevel(Name);
		Host.Step(1);
		return level;
	}

	// What the level select leaves for the level: mode, index and its data.
	public static void Choose(LevelType mode, int index, int neededKills)
	{
		GlobalData global = Singleton<GlobalData>.Instance;
		global.LevelMode = mode;
		global.SelectedLevel = index;
		global.CurrentLevel = Name;
		LevelData data = global.SelectedLevelData = new LevelData();
		data.LevelName = Name;
		data.WinText = "You made it";
		data.LoseText = "You died";
		data.UnlockData = new LevelUnlockData();
		data.UnlockData.NeededKills = neededKills;
		data.NextLevel = new LevelData();
		data.NextLevel.LevelName = NextLevel;
	}

	static void Screens(Level level)
	{
		GameObject loader = Inactive("LevelLoader", null);
		loader.AddComponent<LevelLoader>().ProgressBar = Child("Bar", loader).AddComponent<UISlider>();

		RetryScreen retry = level.Hud.RetryScreen = Inactive("RetryScreen", null).AddComponent<RetryScreen>();
		GameObject r = retry.gameObject;
		retry.SuccessStatusLabel = Child("Status", r).AddComponent<UILabel>();
		retry.MessageText = Child("Message", r).AddComponent<UILabel>();
		retry.KillsText = Counter<CountUpLabel>(r, "Kills");
		retry.TimeText = Counter<CountUpLabel>(r, "Time");
		retry.ScrapCollectedText = Counter<CountUpLabel>(r, "Scrap");
		retry.XPCounter = Counter<ProgressBarCountUp>(r, "XP");
		retry.XPCounter.gameObject.AddComponent<AudioSource>();
		retry.XPCounter.ProgressBar = retry.XPCounter.gameObject.AddComponent<UIProgressBar>();
		retry.XPCounter.LevelUp = Inactive("LevelUp", retry.XPCounter.gameObject);
		retry.RetryButton = Child("Retry", r).AddComponent<UIButton>();
		retry.NextLevelButton = Inactive("NextLevel", r).AddComponent<UIButton>();
		retry.Joysticks = level.Input.gameObject;
		retry.BannerAd = Child("Banner", r).AddComponent<InAppAd>();
		retry.LevelLoader = loader;
		retry.BloodSprite = Inactive("Blood", r);
		retry.CampaginText = Inactive("CampaignText", r);
		retry.SurivialProgressBar = Inactive("SurvivalBar", r);
		SurvivalCountUpBar bar = retry.SurvivalCountUp = Counter<SurvivalCountUpBar>(retry.SurivialProgressBar, "Count");
		bar.Lock = Child("Lock", bar.gameObject);
		bar.LockAnimator = bar.Lock.AddComponent<Animator>();
		bar.ProgressBar = bar.gameObject.AddComponent<UIProgressBar>();

		PauseMenu pause = level.Hud.PauseScreen = Menu<PauseMenu>("PauseMenu", level.Hud.gameObject);
		pause.JoySticks = level.Input.gameObject;
		pause.BannerAd = Child("Banner", pause.gameObject).AddComponent<InAppAd>();
		pause.ObjectiveHelp = Child("ObjectiveHelp", pause.gameObject);
		pause.ObjectiveText = Child("Text", pause.ObjectiveHelp).AddComponent<UILabel>();
		pause.QuitMenu = Menu<QuitConfirmMenu>("QuitConfirm", pause.gameObject);
		pause.QuitMenu.LevelLoader = loader;
		pause.OptionsMenu = Menu<OptionsMenu>("Options", pause.gameObject);
		pause.OptionsMenu.InGame = true;
		pause.OptionsMenu.MusicSlider = Child("Music", pause.OptionsMenu.gameObject).AddComponent<UISlider>();
		pause.OptionsMenu.SoundSlider = Child("Sound", pause.OptionsMenu.gameObject).AddComponent<UISlider>();
	}

	static T Counter<T>(GameObject parent, string name) where T : CountUpLabel
	{
		GameObject go = Child(name, parent);
		go.AddComponent<UILabel>();
		return go.AddComponent<T>();
	}

	// In a level Back just shows the previous screen.
	static T Menu<T>(string name, GameObject previous) where T : BackMenu
	{
		T menu = Inactive(name, null).AddComponent<T>();
		menu.Transition = false;
		menu.PreviousMenu = previous;
		return menu;
	}

	// The ObjectiveManager with the level's objectives in order, each inactive and disabled.
	public static ObjectiveManager Objectives(params Objective[] objectives)
	{
		ObjectiveManager manager = Inactive("ObjectiveManager", null).AddComponent<ObjectiveManager>();
		foreach (Objective objective in objectives)
		{
			objective.transform.parent = manager.transform;
			manager.LevelObjectives.Add(objective);
		}
		manager.gameObject.SetActive(true);
		return manager;
	}

	public static T Objective<T>(string text) where T : Objective
	{
		GameObject go = Inactive(text, null);
		go.AddComponent<BoxCollider2D>().isTrigger = true;
		T objective = go.AddComponent<T>();
		objective.ObjectiveText = text;
		objective.enabled = false;
		return objective;
	}

	// A bullet of the player's gun from the pool; Hit delivers it to the target.
	public static Projectile Shot(Player shooter, byte damage)
	{
		Projectile bullet = MonoSingleton<ProjectilePoolManager>.instance.GrabProjectileInstance(ProjectileType.BULLET, shooter.transform.position, Quaternion.identity);
		bullet.Shooter = shooter;
		bullet.MetricKillsName = "zomretta_9mm_kills";
		bullet.Damage = damage;
		return bullet;
	}

	public static void Hit(Player shooter, DestructibleObject target, byte damage)
	{
		Host.SendCollision(Shot(shooter, damage).gameObject, target.gameObject);
	}

	// The player shoots `count` zombies of a type fresh from the pool.
	public static void Kill(Level level, EnemyType type, int count)
	{
		for (int i = 0; i < count; i++)
			Hit(level.Player, TakeZombie(level, type, new Vector3(0, 6, 0)), 10);
	}

	// What a dead player turns into in a networked game (Player.RemovePlayer).
	public static PlayerZombie TurnToZombie(Player player)
	{
		PlayerZombie zombie = Object.Instantiate(PlayerZombiePrefab(), player.transform.position, player.transform.rotation) as PlayerZombie;
		zombie.Init(player, null);
		return zombie;
	}

	// A destructible on the obstacle layer, inactive so its fields can be set first.
	public static T Placed<T>(string name, Vector3 position, int health) where T : DestructibleObject
	{
		GameObject go = Inactive(name, null);
		go.layer = ObstacleLayer;
		go.transform.position = position;
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider2D>();
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<NetworkView>();
		T placed = go.AddComponent<T>();
		placed.Health = new Vital();
		placed.Health.MaxValue = health;
		return placed;
	}

	public static T Live<T>(T component) where T : Component
	{
		component.gameObject.SetActive(true);
		return component;
	}

	// The host delivers a trigger message.
	public static void Enter(Component area, Component other, string message = "OnTriggerEnter2D")
	{
		Host.SendTrigger(area.gameObject, message, other.gameObject);
	}

	// A trigger area of the level with one component.
	public static T Area<T>(string name, Vector3 position) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider2D>().isTrigger = true;
		return go.AddComponent<T>();
	}
}
