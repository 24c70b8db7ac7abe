// A level scene's parts for playing it: the HUD's screens, the layout every level shares (destructibles, hazards,
// special zombies, pick-ups) and a campaign level's objectives.
using UnityEngine;

public static partial class LevelScene
{
	/// <summary>
	/// Builds the retry screen and the pause menu with its quit and options menus, and leaves every
	/// object it makes inactive. It reads level.Hud and level.Input, so Build has to call BuildHud
	/// first. The one LevelLoader made here goes to both the retry screen and the quit
	/// confirmation, so both of them reach the same progress bar.
	/// </summary>
	static void Screens(Level level)
	{
		GameObject loader = Inactive("LevelLoader", null);
		// The loader's progress bar is a UISlider on a "Bar" child.
		loader.AddComponent<LevelLoader>().ProgressBar = Child("Bar", loader).AddComponent<UISlider>();

		RetryScreen retry = level.Hud.RetryScreen = Inactive("RetryScreen", null).AddComponent<RetryScreen>();
		GameObject retryObject = retry.gameObject;
		retry.SuccessStatusLabel = Child("Status", retryObject).AddComponent<UILabel>();
		retry.MessageText = Child("Message", retryObject).AddComponent<UILabel>();
		// Each Counter call makes a named child that carries both a UILabel and the counter
		// component.
		retry.KillsText = Counter<CountUpLabel>(retryObject, "Kills");
		retry.TimeText = Counter<CountUpLabel>(retryObject, "Time");
		retry.ScrapCollectedText = Counter<CountUpLabel>(retryObject, "Scrap");
		retry.XPCounter = Counter<ProgressBarCountUp>(retryObject, "XP");
		retry.XPCounter.gameObject.AddComponent<AudioSource>();
		retry.XPCounter.ProgressBar = retry.XPCounter.gameObject.AddComponent<UIProgressBar>();
		// The level-up object starts inactive under the XP counter.
		retry.XPCounter.LevelUp = Inactive("LevelUp", retry.XPCounter.gameObject);
		retry.RetryButton = Child("Retry", retryObject).AddComponent<UIButton>();
		// Unlike the Retry button, the NextLevel button starts inactive.
		retry.NextLevelButton = Inactive("NextLevel", retryObject).AddComponent<UIButton>();
		// The retry screen here and the pause menu further down both hold the input controller's
		// object, which is the parent of all four sticks.
		retry.Joysticks = level.Input.gameObject;
		retry.BannerAd = Child("Banner", retryObject).AddComponent<InAppAd>();
		retry.LevelLoader = loader;
		retry.BloodSprite = Inactive("Blood", retryObject);
		retry.CampaginText = Inactive("CampaignText", retryObject);
		retry.SurivialProgressBar = Inactive("SurvivalBar", retryObject);
		// The survival count-up sits under the inactive SurvivalBar object, so it stays hidden for
		// as long as that bar is inactive.
		SurvivalCountUpBar bar = retry.SurvivalCountUp = Counter<SurvivalCountUpBar>(retry.SurivialProgressBar, "Count");
		bar.Lock = Child("Lock", bar.gameObject);
		bar.LockAnimator = bar.Lock.AddComponent<Animator>();
		bar.ProgressBar = bar.gameObject.AddComponent<UIProgressBar>();

		// The pause menu's previous menu is the HUD. The quit and options menus name the pause
		// menu as their previous menu.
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
		// The input toggle gets the level's InputController, a button for each stick mode and a
		// text label.
		InputToggle toggle = Child("InputToggle", pause.OptionsMenu.gameObject).AddComponent<InputToggle>();
		toggle.InputController = level.Input;
		toggle.DynamicButton = Child("Dynamic", toggle.gameObject).AddComponent<UIButton>();
		toggle.FixedButton = Child("Fixed", toggle.gameObject).AddComponent<UIButton>();
		toggle.TextLabel = Child("Text", toggle.gameObject).AddComponent<UILabel>();
	}

	/// <summary>
	/// T must derive from CountUpLabel, so ProgressBarCountUp and SurvivalCountUpBar both qualify.
	/// The UILabel goes onto the same object before the counter is added.
	/// </summary>
	static T Counter<T>(GameObject parent, string name) where T : CountUpLabel
	{
		GameObject go = Child(name, parent);
		go.AddComponent<UILabel>();
		return go.AddComponent<T>();
	}

	// In a level Back just shows the previous screen.
	static T Menu<T>(string name, GameObject previous) where T : BackMenu
	{
		// The menu is always a parentless root object. The previous object is only stored in
		// PreviousMenu and never becomes the parent.
		T menu = Inactive(name, null).AddComponent<T>();
		menu.Transition = false;
		menu.PreviousMenu = previous;
		return menu;
	}

	// What every level holds away from the players' spawn points: one of each destructible and hazard, the special
	// zombies' spawner and a group of pick-ups the game controller wakes.
	static void Layout(Level level)
	{
		// Placed returns inactive objects, so every field below is set before the loop further
		// down wakes all seven destructibles together. Their max health values are 5, 10, 5, 3, 1,
		// 1 and 1.
		Barricade barricade = Placed<Barricade>("Barricade", new Vector3(-14, 10, 0), 5);
		DestructibleWall wall = Placed<DestructibleWall>("Wall", new Vector3(-10, 10, 0), 10);
		// The crack sprite is an inactive child of the wall.
		wall.DamageSprite = Inactive("Cracks", wall.gameObject).AddComponent<SpriteRenderer>();
		Door door = Placed<Door>("Door", new Vector3(-6, 10, 0), 5);
		door.gameObject.AddComponent<HingeJoint2D>();
		door.DamageSprite = Inactive("Cracks", door.gameObject).AddComponent<SpriteRenderer>();
		Window window = Placed<Window>("Window", new Vector3(-2, 14, 0), 3);
		window.BrokenSprite = new Sprite();
		ExplosiveBarrell barrel = Placed<ExplosiveBarrell>("Barrel", new Vector3(14, 10, 0), 1);
		barrel.Radius = 1.5f;
		// The barrel's mask has bits 10, 9 and 8 set: 1024 | 512 | 256 = 1792.
		barrel.HitLayers = (1 << ObstacleLayer) | (1 << ZombieLayer) | (1 << PlayerLayer);
		FlameBarrel flames = Placed<FlameBarrel>("FlameBarrel", new Vector3(18, 10, 0), 1);
		flames.Shrapnel = 3;
		ToxicBarrell toxic = Placed<ToxicBarrell>("ToxicBarrel", new Vector3(22, 10, 0), 1);
		// Area returns an active object, so the slime is hidden right after it is made. It is then
		// parented to the barrel, which it shares a position with.
		toxic.Slime = Area<Slime>("Slime", toxic.transform.position).gameObject;
		toxic.Slime.SetActive(false);
		toxic.Slime.transform.parent = toxic.transform;
		// All seven destructibles are activated only after their fields are set.
		foreach (DestructibleObject placed in new DestructibleObject[] { barricade, wall, door, window, barrel, flames, toxic })
		{
			placed.gameObject.SetActive(true);
		}

		// This slime stands alone and is active from the start.
		Area<Slime>("Slime", new Vector3(-20, -6, 0));
		// The pit is a DeathTrigger area with its own kill metric.
		Area<DeathTrigger>("Pit", new Vector3(-24, -12, 0)).PlayerKillMetric = "pit_deaths";

		// The train runs between its start and its end trigger; a stop trigger halts it.
		GameObject trainObject = Inactive("Train", null);
		// The train starts at x -28 and its end trigger is at x 28, all on y -14. That is a
		// 56-unit run, with the stop trigger halfway along at x 0.
		trainObject.transform.position = new Vector3(-28, -14, 0);
		trainObject.AddComponent<Rigidbody2D>();
		trainObject.AddComponent<BoxCollider2D>().isTrigger = true;
		trainObject.AddComponent<NetworkView>();
		Train train = trainObject.AddComponent<Train>();
		train.EndTransform = Area<TrainEndTrigger>("TrainEnd", new Vector3(28, -14, 0)).transform;
		train.TrainCars = new GameObject[] { Child("Car", trainObject) };
		Area<TrainStopTrigger>("TrainStop", new Vector3(0, -14, 0));
		// The train stays inactive until its end transform and its single car are set.
		trainObject.SetActive(true);

		// The factory: a belt, doors and lights that a button's messages reach.
		Conveyor belt = Area<Conveyor>("Belt", new Vector3(10, -6, 0));
		// The belt moves at speed 2. Its TweenPosition is added in a disabled state.
		belt.speed = 2;
		belt.gameObject.AddComponent<TweenPosition>().enabled = false;
		Animator doors = Area<Animator>("FactoryDoors", new Vector3(14, -6, 0));
		doors.gameObject.AddComponent<FactoryDoors>();
		LightOverlay lights = Area<LightOverlay>("Lights", new Vector3(18, -6, 0));
		FactoryButton button = Area<FactoryButton>("Button", new Vector3(22, -6, 0));
		button.OnMessage = "OpenDoors";
		button.OffMessage = "CloseDoors";
		// The button sends its on and off message names to the doors, the lights and the belt.
		button.MessageRecievers = new GameObject[] { doors.gameObject, lights.gameObject, belt.gameObject };

		GameObject coaster = Inactive("Coaster", null);
		coaster.transform.position = new Vector3(-20, 18, 0);
		RollerCoaster track = coaster.AddComponent<RollerCoaster>();
		// The first move point is the coaster's own transform at (-20, 18). P1 at (-17, 18) and P2
		// at (-17, 21) are separate root objects and are not children of the coaster.
		track.MovePoints = new Transform[] { coaster.transform, new GameObject("P1").transform, new GameObject("P2").transform };
		track.MovePoints[1].position = new Vector3(-17, 18, 0);
		track.MovePoints[2].position = new Vector3(-17, 21, 0);
		GameObject cart = Child("Cart", coaster);
		cart.AddComponent<Rigidbody2D>();
		// The cart starts with index 1, which is P1 in MovePoints.
		cart.AddComponent<RollerCoasterCart>().MovePointIndex = 1;
		coaster.SetActive(true);

		// Spawner returns an inactive object with one spawn area at (0, -16), so the index list is
		// set before it is activated.
		SpecialSpawnManager special = Spawner<SpecialSpawnManager>(new Vector3(0, -16, 0));
		special.SpecialZombiesIndicies = new int[] { 3 };
		special.gameObject.SetActive(true);

		// Pick-ups: three of the group's points get one each, from the pool's random box, health and ammo prefabs.
		GameObject group = Inactive("PickUps", null);
		// There are four points, at x 24, 26, 28 and 30 on y 18. With three to spawn, one point is
		// left empty.
		for (int i = 0; i < 4; i++)
		{
			Child("Point" + i, group).transform.position = new Vector3(24 + 2 * i, 18, 0);
		}
		WeightedSpawnList list = group.AddComponent<WeightedSpawnList>();
		list.SpawnPrefabs = new WeightedSpawnObject[3];
		for (int i = 0; i < 3; i++)
		{
			list.SpawnPrefabs[i] = new WeightedSpawnObject();
			list.SpawnPrefabs[i].SpawnWeight = 1;
			// These are collectible pools 0 to 2 out of the six. Build makes the pools before it
			// calls Layout. Equal weights of 1 give each prefab the same share.
			list.SpawnPrefabs[i].SpawnObject = level.Collectibles.CollectiblePools[i].InstancePrefab.gameObject;
		}
		RandomSpawnGroup spawnGroup = group.AddComponent<RandomSpawnGroup>();
		spawnGroup.NumberToSpawn = 3;
		spawnGroup.MaxToSpawn = 3;
		// The game controller holds the spawn group, but the group object itself stays inactive
		// here.
		GameObject controller = Inactive("GameController", null);
		controller.AddComponent<GameController>().InstanceSpawnGroup = spawnGroup;
		controller.SetActive(true);
	}

	// A campaign level: a spawner the objectives start, the fuel to find and the objectives in order; the last
	// level begins with its boss.
	static void Campaign(Level level, bool boss)
	{
		// The spawner has two areas, at (0, 20) and (20, 0). Its component is disabled before its
		// object is activated, so it is present in the scene but turned off.
		SpawnManager spawner = Spawner<SpawnManager>(new Vector3(0, 20, 0), new Vector3(20, 0, 0));
		spawner.enabled = false;
		spawner.gameObject.SetActive(true);

		// The manager stays inactive until all objectives are listed, parented and, on the boss
		// level, the boss objective is added.
		ObjectiveManager manager = level.Objectives = Inactive("ObjectiveManager", null).AddComponent<ObjectiveManager>();
		SpawnEnemies spawn = Objective<SpawnEnemies>("Here they come!");
		spawn.Spawner = spawner;
		spawn.NumberToSpawn = 5;
		KillsObjective kills = Objective<KillsObjective>("Kill 5 zombies");
		kills.NeededKills = 5;
		CollectObjective collect = Objective<CollectObjective>("Find the fuel");
		// One item is needed, which matches the single fuel pickup made below.
		collect.NeededObjectives = 1;
		// The fuel lies under its objective, so it is there to take only once the objective is current.
		GameObject fuel = Child("Fuel", collect.gameObject);
		fuel.transform.position = new Vector3(-8, 4, 0);
		fuel.AddComponent<SpriteRenderer>();
		fuel.AddComponent<CircleCollider2D>();
		fuel.AddComponent<NetworkView>();
		// The fuel is kept on level.Fuel and marked as an OBJECTIVE collectible.
		level.Fuel = fuel.AddComponent<Collectiable>();
		level.Fuel.CollectibleType = CollectibleType.OBJECTIVE;
		PlayersTriggerObjectve reach = Objective<PlayersTriggerObjectve>("Get to the car");
		reach.transform.position = new Vector3(0, 12, 0);
		CountUpObjective fill = Objective<CountUpObjective>("Fill up the car");
		// Filling the car happens at the same spot as reaching it, (0, 12).
		fill.transform.position = reach.transform.position;
		TimeObjective hold = Objective<TimeObjective>("Hold out");
		hold.NeededTime = 10;
		// The list order is spawn, kills, collect, reach, fill, hold, which is indexes 0 to 5.
		foreach (Objective objective in new Objective[] { spawn, kills, collect, reach, fill, hold })
		{
			manager.LevelObjectives.Add(objective);
		}
		// Image type 1 matches hud.Images[1], the only objective image that BuildHud gives a
		// sprite.
		kills.ImageType = collect.ImageType = fill.ImageType = (ObjectiveImageType)1;
		// Every listed objective becomes a child of the inactive manager. The boss objective is
		// added later and is not reparented.
		foreach (Objective objective in manager.LevelObjectives)
		{
			objective.transform.parent = manager.transform;
		}
		// The boss's objective stands on the boss, so the HUD's arrow follows it.
		if (boss)
		{
			// Boss returns an inactive root. The BossObjective goes onto that same root, so the
			// GetComponent call below finds the BossZombie.
			BossObjective bossObjective = Boss(new Vector3(0, 8, 0)).gameObject.AddComponent<BossObjective>();
			bossObjective.ObjectiveText = "Kill the boss";
			bossObjective.Zombie = bossObjective.GetComponent<BossZombie>();
			// The boss object is woken here even though the manager is still inactive.
			bossObjective.gameObject.SetActive(true);
			// Inserting at 0 puts the boss first and shifts the other six objectives to indexes 1
			// to 6.
			manager.LevelObjectives.Insert(0, bossObjective);
		}
		manager.gameObject.SetActive(true);
	}

	public static T Objective<T>(string text) where T : Objective
	{
		// The objective's text doubles as the name of its object.
		GameObject go = Inactive(text, null);
		go.AddComponent<BoxCollider2D>().isTrigger = true;
		T objective = go.AddComponent<T>();
		objective.ObjectiveText = text;
		// Each objective comes back with its object inactive and its component disabled. Campaign
		// activates only the manager's object.
		objective.enabled = false;
		return objective;
	}

	// A destructible on the obstacle layer, inactive so its fields can be set first.
	public static T Placed<T>(string name, Vector3 position, int health) where T : DestructibleObject
	{
		// Placed puts the object on the obstacle layer with a box collider, a rigidbody and a
		// NetworkView. Its health is a new Vital capped at the given value.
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

	// A trigger area of the level with one component.
	public static T Area<T>(string name, Vector3 position) where T : Component
	{
		// Unlike Placed and Manager, Area's object is active and parentless as soon as it is made.
		// Callers that need it hidden, such as the barrel's slime, deactivate it afterwards.
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider2D>().isTrigger = true;
		return go.AddComponent<T>();
	}
}
