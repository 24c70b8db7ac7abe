// The level tests' way into a level: the start's level scene of the level GlobalData selected, loaded as the level
// loader loads it (a test may add objects once it is built), and the player's shots, kills and touches.
using System.Collections.Generic;
using UnityEngine;

public static class TestLevel
{
	public const string MainMenuLevel = "Main Menu";

	// The level the last load of the test's level built.
	public static LevelScene.Level Current;

	// Registers what the start registers, with the selected level (Survival1 unless chosen) built by the start's
	// builder and then `extra`; loads it and plays the first frame, in which PlayerManager spawns the player.
	public static LevelScene.Level Play(System.Action<LevelScene.Level> extra)
	{
		GlobalData global = Singleton<GlobalData>.Instance;
		if (!GlobalData.StatsLoaded)
			global.LoadData();
		if (global.SelectedLevelData == null)
			Choose(LevelType.SURVIVAL, 0, 10);
		string name = global.CurrentLevel;
		Host.RegisterScene(name, delegate
		{
			Current = LevelScene.Build(name);
			if (extra != null)
				extra(Current);
		});
		Program.Register();
		Application.LoadLevel(name);
		Host.Step(1);
		return Current;
	}

	// The level as the lobby starts it: this process is the server or a client of it when the scene loads.
	public static LevelScene.Level PlayNetworked(bool server)
	{
		return Play(delegate
		{
			if (server)
				Network.InitializeServer(3, 22043, false);
			else
				Network.Connect("127.0.0.1", 22043);
		});
	}

	// What the level select leaves for the level: mode, index and the menu's data of that level.
	public static void Choose(LevelType mode, int index, int neededKills)
	{
		GlobalData global = Singleton<GlobalData>.Instance;
		global.LevelMode = mode;
		global.SelectedLevel = index;
		global.SelectedLevelData = mode == LevelType.SURVIVAL ? MainMenuScene.LevelList("Survival", MainMenuScene.SurvivalLevels)[index]
			: MainMenuScene.LevelList("Campaign", MainMenuScene.CampaignLevels)[index];
		global.SelectedLevelData.UnlockData.NeededKills = neededKills;
		global.CurrentLevel = global.SelectedLevelData.LevelName;
	}

	public static Touch Finger(int id, float x, float y, TouchPhase phase)
	{
		return new Touch { fingerId = id, position = new Vector2(x, y), phase = phase };
	}

	// Holds the dynamic shoot stick pushed toward (x, y): touch down, drag (two frames).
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
	public static Zombie TakeZombie(LevelScene.Level level, EnemyType type, Vector3 position)
	{
		return level.Enemies.GrabEnemyInstance(type, position);
	}

	// The pool's projectiles of a type now in flight (enabled).
	public static List<Projectile> Flying(LevelScene.Level level, ProjectileType type)
	{
		List<Projectile> flying = new List<Projectile>();
		foreach (Projectile projectile in level.Projectiles.GetComponentsInChildren<Projectile>(true))
			if (projectile.enabled && projectile.Type == type)
				flying.Add(projectile);
		return flying;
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
	public static void Kill(LevelScene.Level level, EnemyType type, int count)
	{
		for (int i = 0; i < count; i++)
			Hit(level.Player, TakeZombie(level, type, new Vector3(0, 6, 0)), 10);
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

	// The campaign level's objectives in place of the scene's own, each inactive and disabled until its turn.
	public static void Objectives(params Objective[] objectives)
	{
		Current.Objectives.LevelObjectives.Clear();
		foreach (Objective objective in objectives)
		{
			objective.transform.parent = Current.Objectives.transform;
			Current.Objectives.LevelObjectives.Add(objective);
		}
	}
}
