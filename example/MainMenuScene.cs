// The host's part for the game's first scene: in Unity the editor's scene file joins these objects; here the
// builder creates them from the project's own classes with the fields the scene sets: the menus with their
// labels, buttons and panels, and the level, weapon, hat and skill data lists the scene holds. The lists name the
// weapon, special item and hat prefabs LevelScene.RegisterPrefabs registered, and the level scenes of that name.
using UnityEngine;

public static class MainMenuScene
{
	public const string Name = "MainMenu";
	public const int SurvivalLevels = 12, CampaignLevels = 36;

	// The players screen of the last build (no other screen leads to it; the scene's button opens it).
	public static PlayersMenu Players;

	/// <summary>
	/// Every top-level object is made inactive through Root and wired first. Only the managers,
	/// music, data, lobby, LAN and main menu roots are switched on at the end. Under Unity's rules,
	/// the Awake and OnEnable of their components therefore run only after all the fields below are
	/// set. The other menus, the title holders, the connecting screen and the level loader stay
	/// inactive.
	/// </summary>
	public static GameObject Build()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		// The camera and the transition points are created active at the scene root, so they take
		// no part in the switch-on at the end.
		camera.AddComponent<Camera>().orthographicSize = 5;

		GameObject managers = Root("Managers");
		managers.AddComponent<AudioSource>();
		managers.AddComponent<AudioManager>();
		MenuTransitionManager transitions = managers.AddComponent<MenuTransitionManager>();
		// Each row has three points: a start 20 units right of centre, the centre, and an end 20
		// units left of it. The second row repeats them 4 units higher.
		transitions.InStart = Point("InStart", 20, 0);
		transitions.Middle = Point("Middle", 0, 0);
		transitions.OutEnd = Point("OutEnd", -20, 0);
		transitions.InStart2 = Point("InStart2", 20, 4);
		transitions.Middle2 = Point("Middle2", 0, 4);
		transitions.OutEnd2 = Point("OutEnd2", -20, 4);

		GameObject music = Root("Music");
		music.AddComponent<AudioSource>().volume = 0.5f;
		MusicController musicController = music.AddComponent<MusicController>();
		musicController.MainClip = new AudioClip();

		// The data lists.
		GameObject data = Root("Data");
		// The level names made here (Survival1 to Survival12, Campaign1 to Campaign36) match the
		// scene names Program.Register registers, so loading a level by its name finds a scene.
		LevelDataList survival = Levels("Survival", data.transform, SurvivalLevels);
		LevelDataList campaign = Levels("Campaign", data.transform, CampaignLevels);
		WeaponSelectDataList primaries = Add<WeaponSelectDataList>("PrimaryWeapons", data.transform);
		// The second argument is the cost, and a cost of 0 is kept as given. A name with no
		// loadable prefab makes Weapon throw.
		primaries.WeaponsDataList = new WeaponSelectData[] { Weapon("Softball Bat", 0), Weapon("Chainsaw", 2000) };
		WeaponSelectDataList secondaries = Add<WeaponSelectDataList>("SecondaryWeapons", data.transform);
		secondaries.WeaponsDataList = new WeaponSelectData[] { Weapon("Zomretta 9mm", 0), Weapon("Blunderbuss", 0),
			Weapon("Taipan 919", 300), Weapon("Dual Zomretta", 800), Weapon("DD Crossbow", 600), Weapon("Cacus", 1200),
			Weapon("Zomtech 86", 1500), Weapon("Scrap & Boom GL", 2000), Weapon("Boomzooka", 2500) };
		WeaponSelectDataList specials = Add<WeaponSelectDataList>("SpecialItems", data.transform);
		specials.WeaponsDataList = new WeaponSelectData[] { Weapon("Grenade", 0), Weapon("Energy Drink", 100),
			Weapon("Health Kit", 150), Weapon("Landmine", 200), Weapon("Molotov", 250) };
		HatDataList hats = Add<HatDataList>("Hats", data.transform);
		// There is one hat per purchase ID, in the same order. Each prefab name is the ID with its
		// first eight characters cut off, so an ID shorter than eight characters makes Substring
		// throw.
		hats.Hats = new HatData[InAppPurchasingManager.HAT_BUY_IDS.Length];
		for (int i = 0; i < hats.Hats.Length; i++)
		{
			hats.Hats[i] = new HatData();
			hats.Hats[i].HatBuyID = InAppPurchasingManager.HAT_BUY_IDS[i];
			hats.Hats[i].HatPrefab = Registered(hats.Hats[i].HatBuyID.Substring(8));
		}

		GameObject menuObject = Root("MainMenu");
		MainMenu menu = menuObject.AddComponent<MainMenu>();
		menu.RootTransform = menuObject.transform;
		// Title puts each title under its own inactive holder. Only the main menu's holder is
		// switched on here, so the other menus' titles start hidden.
		menu.TitleTransform = Title("MainTitle");
		menu.TitleTransform.parent.gameObject.SetActive(true);
		menu.ScrapLabel = Label("ScrapLabel", menuObject.transform);
		// This one inactive screen is shared by the main menu, the disconnect handler and the
		// players screen.
		menu.ConnectingScreen = Root("ConnectingScreen");

		PlayMenu play = Menu<PlayMenu>("PlayMenu", menuObject);
		menu.PlayMenu = play;
		// The play menu serves as both the play and the resume target, so both fields lead to the
		// same object.
		menu.ResumeMenu = play;
		play.ScrapLabel = Label("Scrap", play.transform);
		play.KillsLabel = Label("Kills", play.transform);
		play.LevelLabel = Label("Level", play.transform);
		play.Exp = Label("Exp", play.transform);
		play.SkillPoints = Label("SkillPoints", play.transform);
		play.SurvivalLevels = survival;
		// The play menu's panel and every lobby panel read the same three weapon lists, not copies
		// of them.
		play.WeaponPanel = Panel("WeaponPanel", play.transform, primaries, secondaries, specials);

		// Mode and level select, and the loader it starts.
		ModeMenu mode = Menu<ModeMenu>("ModeMenu", play.gameObject);
		// Both fields point at objects built here: the play menu's level-select screen is the mode
		// menu, and its real level select is the list below it. Each menu's PreviousMenu is the
		// object it was built from.
		play.LevelSelectScreen = mode;
		mode.SurvivalLevels = survival;
		mode.CampaginLevels = campaign;
		LevelSelect select = Menu<LevelSelect>("LevelSelect", mode.gameObject);
		mode.LevelSelect = select;
		play.RealLevelSelect = select;
		select.MultiplayerLobbyMenu = Menu<MultiplayerLobbyMenu>("MultiplayerLobbyMenu", play.gameObject);
		play.MultiplayerLobby = select.MultiplayerLobbyMenu;

		// The lobby screen: level, ready toggle, start button, and each player's weapons with a hat preview.
		MultiplayerLobbyMenu lobbyMenu = select.MultiplayerLobbyMenu;
		lobbyMenu.LevelSelect = select;
		lobbyMenu.PlayMenu = play;
		lobbyMenu.ModeMenu = mode;
		lobbyMenu.StartButton = Add<UIButton>("Start", lobbyMenu.transform);
		lobbyMenu.StartText = Label("StartText", lobbyMenu.StartButton.transform);
		// The Ready object gets a plain UIButton first, and the ToggleButton is then added beside
		// it on the same object.
		lobbyMenu.Toggle = Add<UIButton>("Ready", lobbyMenu.transform).gameObject.AddComponent<ToggleButton>();
		lobbyMenu.LevelName = Label("LevelName", lobbyMenu.transform);
		lobbyMenu.NeededKills = Label("NeededKills", lobbyMenu.transform);
		lobbyMenu.LevelMode = Label("LevelMode", lobbyMenu.transform);
		lobbyMenu.Description = Label("Description", lobbyMenu.transform);
		lobbyMenu.ProgressBar = Add<UIProgressBar>("Progress", lobbyMenu.transform);
		// The number of lobby panels is the length of the WeaponPanels array that
		// MultiplayerLobbyMenu already holds. The panels are named Panel0, Panel1 and so on.
		for (int i = 0; i < lobbyMenu.WeaponPanels.Length; i++)
		{
			WeaponPanel panel = lobbyMenu.WeaponPanels[i] = Panel("Panel" + i, lobbyMenu.transform, primaries, secondaries, specials);
			// Each lobby panel gets its own hat preview, reading the shared hat list.
			AppearancePreview hatPreview = panel.gameObject.AddComponent<AppearancePreview>();
			hatPreview.HatDataList = hats;
			hatPreview.Hat = Add<SpriteRenderer>("Hat", panel.transform);
		}
		select.SurvivalLevelProgress = Obj("SurvivalProgress", select.transform);
		select.LevelLoader = Root("LevelLoader");
		// The loader is an inactive root, so its LevelLoader component does not start until
		// something switches it on.
		select.LevelLoader.AddComponent<LevelLoader>().ProgressBar = Add<UISlider>("Progress", select.LevelLoader.transform);
		select.PageHandler = Add<LevelPageSelectHandler>("Pages", select.transform);
		select.PageHandler.LevelSelect = select;
		select.PageHandler.SelectedColor = Color.red;
		select.PageHandler.UnSelectedColor = Color.white;
		// The pages are named Page1 to Page3 but keep PageIndex 0 to 2.
		for (int i = 0; i < 3; i++)
		{
			LevelPageButton page = Button<LevelPageButton>("Page" + (i + 1), select.PageHandler.transform);
			page.Pages = select.PageHandler;
			page.PageIndex = i;
		}
		LevelSelectButtonHandler handler = Add<LevelSelectButtonHandler>("Levels", select.transform);
		select.LevelSelectButtonHandler = handler;
		handler.SelectGrid = handler.gameObject.AddComponent<UIGrid>();
		// Twelve buttons at four per line make three rows. Three pages of twelve buttons give 36
		// slots, which is the campaign's level count.
		handler.SelectGrid.maxPerLine = 4;
		for (int i = 0; i < 12; i++)
		{
			LevelSelectButton button = Button<LevelSelectButton>("Level" + (i + 1), handler.transform);
			button.Handler = handler;
			button.LevelName = Label("Name", button.transform);
			button.LockedSprite = Add<UI2DSprite>("Locked", button.transform);
			// Buttons is added to and never assigned here, so LevelSelectButtonHandler must create
			// the list itself.
			handler.Buttons.Add(button);
		}
		LevelInfoPanel info = Add<LevelInfoPanel>("LevelInfo", select.transform);
		handler.InfoPanel = info;
		info.LevelSelectMenu = select;
		info.StartText = Label("StartText", info.transform);
		info.LevelInfoRoot = Obj("InfoRoot", info.transform);
		Transform infoRoot = info.LevelInfoRoot.transform;
		info.LevelName = Label("Name", infoRoot);
		info.Description = Label("Description", infoRoot);
		info.NeededKills = Label("NeededKills", infoRoot);
		info.BestStreak = Label("BestStreak", infoRoot);
		info.LongestStreak = Label("LongestStreak", infoRoot);
		info.ProgressBar = Add<UIProgressBar>("Progress", infoRoot);
		info.LevelSprite = Add<SpriteRenderer>("Sprite", infoRoot);
		// Button adds a UIButton and then finds it with GetComponent, so T as UIButton yields that
		// one component rather than a second one.
		info.StartButton = Button<UIButton>("Start", infoRoot);
		info.StartBuyButtonLabel = Label("Label", info.StartButton.transform);

		// Equip, its weapon info panel and the scrap store.
		EquipMenu equip = Menu<EquipMenu>("EquipMenu", play.gameObject);
		play.EquipScren = equip;
		equip.MainMenu = menu;
		equip.PrimaryWeapons = primaries;
		equip.SecondaryWeapons = secondaries;
		equip.SpecialItems = specials;
		// The four equip slots are plain objects that SelectButton gives a sprite, a button, a
		// WeaponSelectButton and its child labels.
		equip.PrimaryWeaponButton = SelectButton(Obj("Primary", equip.transform));
		equip.SecondaryWeapon1Button = SelectButton(Obj("Weapon1", equip.transform));
		equip.SecondaryWeapon2Button = SelectButton(Obj("Weapon2", equip.transform));
		equip.SpecialItemButton = SelectButton(Obj("SpecialItem", equip.transform));
		equip.WeaponScroll = Add<UIScrollView>("WeaponScroll", equip.transform);
		equip.ScrollPanel = equip.WeaponScroll.gameObject.AddComponent<UIPanel>();
		equip.SelectPanel = Add<WeaponSelectPanel>("SelectPanel", equip.WeaponScroll.transform);
		equip.SelectPanel.gameObject.AddComponent<UIGrid>().maxPerLine = 3;
		// The button template is made the same way as the four slots, from the object
		// LevelScene.Prefab returns.
		equip.SelectPanel.WeaponSelectPrefab = SelectButton(LevelScene.Prefab("WeaponSelectButton"));
		WeaponInfoPanel weaponInfo = Add<WeaponInfoPanel>("WeaponInfo", equip.transform);
		weaponInfo.EquipMenu = equip;
		weaponInfo.InfoText = Label("InfoText", weaponInfo.transform);
		weaponInfo.WeaponInfoTextRoot = Obj("TextRoot", weaponInfo.transform);
		weaponInfo.Title = Label("Title", weaponInfo.WeaponInfoTextRoot.transform);
		weaponInfo.Description = Label("Description", weaponInfo.WeaponInfoTextRoot.transform);
		weaponInfo.FlavorText = Label("Flavor", weaponInfo.WeaponInfoTextRoot.transform);
		weaponInfo.ButtonText = Label("Label", Button<UIButton>("EquipBuy", weaponInfo.WeaponInfoTextRoot.transform).transform);
		// Each call makes a new BuyParticle object, so the weapon info panel and the skill info
		// panel do not share one particle system.
		weaponInfo.BuyParticle = Particle();
		BuyScrapScreen store = Menu<BuyScrapScreen>("BuyScrapScreen", equip.gameObject);
		weaponInfo.ScrapScreen = store;
		store.WatchForScrapButton = Button<UIButton>("Watch", store.transform);
		store.WatchForScrapLabel = Label("Label", store.WatchForScrapButton.transform);
		store.WatchedVideoScreen = Obj("Watched", store.transform);
		// The watched-video screen starts hidden. The same objects are also handed to
		// PurchaseUnlocker below.
		store.WatchedVideoScreen.SetActive(false);
		store.WatchedTitle = Label("Title", store.WatchedVideoScreen.transform);
		store.WatchScrapValue = Label("Value", store.WatchedVideoScreen.transform);

		// Skills.
		SkillsMenu skills = Menu<SkillsMenu>("SkillsMenu", play.gameObject);
		play.SkillsMenu = skills;
		SkillsInfoPanel skillInfo = Add<SkillsInfoPanel>("SkillInfo", skills.transform);
		skillInfo.InfoParent = Obj("Info", skillInfo.transform);
		skillInfo.Name = Label("Name", skillInfo.InfoParent.transform);
		skillInfo.Description = Label("Description", skillInfo.InfoParent.transform);
		skillInfo.Flavor = Label("Flavor", skillInfo.InfoParent.transform);
		skillInfo.Image = Add<SpriteRenderer>("Image", skillInfo.InfoParent.transform);
		skillInfo.BuyButton = Button<UIButton>("Buy", skillInfo.InfoParent.transform);
		skillInfo.BuyLabel = Label("Label", skillInfo.BuyButton.transform);
		skillInfo.CurrentPoints = Label("Points", skillInfo.transform);
		skillInfo.HelpText = Label("Help", skillInfo.transform);
		skillInfo.BuyParticle = Particle();
		// The skill lists sit under the data root, so they switch on with it rather than with the
		// skills menu.
		skills.SmartsSkills = Skills("Smarts", data.transform);
		skills.StrengthSkills = Skills("Strength", data.transform);
		skills.QuicknessSkills = Skills("Quickness", data.transform);
		skills.SmartsButtons = SkillButtons("Smarts", skills.transform, skillInfo);
		skills.StrengthButtons = SkillButtons("Strength", skills.transform, skillInfo);
		skills.QuicknessButtons = SkillButtons("Quickness", skills.transform, skillInfo);

		// Appearance and hats; the purchase unlocker sits with the managers.
		AppearanceMenu appearance = Menu<AppearanceMenu>("AppearanceMenu", play.gameObject);
		play.AppearanceMenu = appearance;
		HatsScreen hatsScreen = Menu<HatsScreen>("HatsScreen", appearance.gameObject);
		appearance.HatMenu = hatsScreen;
		// The chained assignment gives the hats screen and the appearance menu the same HatBought
		// object.
		hatsScreen.HatBought = appearance.HatBought = Obj("HatBought", hatsScreen.transform);
		hatsScreen.HatBought.SetActive(false);
		AppearancePreview preview = Add<AppearancePreview>("Preview", hatsScreen.transform);
		preview.HatDataList = hats;
		preview.Avatar = Add<SpriteRenderer>("Avatar", preview.transform);
		preview.Hat = Add<SpriteRenderer>("Hat", preview.Avatar.transform);
		HatSelectButtonPanel hatPanel = Add<HatSelectButtonPanel>("HatButtons", hatsScreen.transform);
		hatPanel.Preview = preview;
		hatPanel.HatDataList = hats;
		// There is one select button per entry of hats.Hats, so adding a purchase ID also adds a
		// button.
		for (int i = 0; i < hats.Hats.Length; i++)
		{
			HatSelectButton hatButton = Add<HatSelectButton>("Hat" + (i + 1), hatPanel.transform);
			hatButton.LockedIcon = Obj("Locked", hatButton.transform);
			hatButton.HatSprite = Add<UI2DSprite>("Sprite", hatButton.transform);
			hatButton.HatName = Label("Name", hatButton.transform);
			hatButton.RealButton = Button<HatBuyButton>("Buy", hatButton.transform);
			hatButton.RealButton.Price = Label("Price", hatButton.RealButton.transform);
		}
		// The unlocker lives on the managers object, which is switched on at the end, while the
		// screens it drives stay inside inactive menus.
		PurchaseUnlocker unlocker = managers.AddComponent<PurchaseUnlocker>();
		unlocker.Hats = hats;
		unlocker.HatPanel = hatPanel;
		unlocker.BoughtHatScreen = hatsScreen.HatBought;
		unlocker.SpritePreview = Add<UI2DSprite>("Sprite", hatsScreen.HatBought.transform);
		unlocker.WatchedVideoScreen = store.WatchedVideoScreen;
		unlocker.WatchedTitle = store.WatchedTitle;
		unlocker.WatchScrapValue = store.WatchScrapValue;

		// Options, statistics and credits.
		OptionsMenu options = Menu<OptionsMenu>("OptionsMenu", menuObject);
		menu.OptionsMenu = options;
		options.MusicController = musicController;
		options.MusicSlider = Add<UISlider>("Music", options.transform);
		options.SoundSlider = Add<UISlider>("Sound", options.transform);
		options.RestorePurchases = Obj("RestorePurchases", options.transform);
		InputToggle toggle = Add<InputToggle>("InputToggle", options.transform);
		toggle.DynamicButton = Button<UIButton>("Dynamic", toggle.transform);
		toggle.FixedButton = Button<UIButton>("Fixed", toggle.transform);
		toggle.TextLabel = Label("Text", toggle.transform);

		menu.StatsMenu = Menu<StatsMenu>("StatsMenu", menuObject);
		StatsScreen statsScreen = Add<StatsScreen>("StatsScreen", menu.StatsMenu.transform);
		statsScreen.StartPoint = Obj("StartPoint", statsScreen.transform).transform;
		// Each template is the object LevelScene.Prefab returns, with the component and its labels
		// added here. The object template is nested as a field of the group template.
		statsScreen.StatGroupPrefab = LevelScene.Prefab("StatsGroup").AddComponent<StatsGroup>();
		statsScreen.StatGroupPrefab.Title = Label("Title", statsScreen.StatGroupPrefab.transform);
		statsScreen.StatGroupPrefab.ObjectPrefab = LevelScene.Prefab("StatsObject").AddComponent<StatsObject>();
		statsScreen.StatGroupPrefab.ObjectPrefab.Title = Label("Title", statsScreen.StatGroupPrefab.ObjectPrefab.transform);
		statsScreen.StatGroupPrefab.ObjectPrefab.Value = Label("Value", statsScreen.StatGroupPrefab.ObjectPrefab.transform);

		// The credits screen is a plain BackMenu, with the credits text and scrolling added as
		// separate components.
		menu.CreditsMenu = Menu<BackMenu>("CreditsMenu", menuObject);
		menu.CreditsMenu.gameObject.AddComponent<Credits>();
		menu.CreditsMenu.gameObject.AddComponent<CreditsScroll>().Scroller = Add<UIScrollView>("Scroll", menu.CreditsMenu.transform);

		// The lobby and the LAN search behind the multiplayer button.
		GameObject lobby = Root("Lobby");
		// The NetworkView is added before MultiplayerLobby, so it is already on the object when
		// the lobby component is added.
		lobby.AddComponent<NetworkView>();
		lobby.AddComponent<MultiplayerLobby>();
		menu.LANController = Lan("LAN");
		NetworkDisconnect disconnect = menu.LANController.gameObject.AddComponent<NetworkDisconnect>();
		disconnect.PlayMenu = menu.PlayMenu;
		disconnect.ConnectingScreen = menu.ConnectingScreen;
		// Both arrays are empty, so nothing is shown or hidden when a disconnect is handled.
		disconnect.ActiveOnDisconnect = new GameObject[0];
		disconnect.DeactiveOnDisconnect = new GameObject[0];

		// The players screen: single player, or the same LAN search for a multiplayer game.
		PlayersMenu players = Players = Menu<PlayersMenu>("PlayersMenu", menuObject);
		// Players is replaced on every build, so it always points at the latest scene's screen.
		players.PlayMenu = play;
		players.ConnectingScreen = menu.ConnectingScreen;
		players.LANController = menu.LANController;

		managers.SetActive(true);
		music.SetActive(true);
		data.SetActive(true);
		lobby.SetActive(true);
		menu.LANController.gameObject.SetActive(true);
		menuObject.SetActive(true);
		// Program.Register discards this return value; it is the main menu root, which is now
		// active.
		return menuObject;
	}

	// A LAN search object (search, answer, connect or host); here it looks for games on this machine only.
	public static LANNetworkController Lan(string name)
	{
		GameObject lan = Root(name);
		// The loopback address keeps broadcasts on this machine. The connector and controller are
		// added after it, so the controller is the component returned.
		lan.AddComponent<LANBroadcast>().BroadcastAddress = "127.0.0.1";
		lan.AddComponent<NetworkConnector>();
		return lan.AddComponent<LANNetworkController>();
	}

	static T Menu<T>(string name, GameObject previous) where T : BackMenu
	{
		// Root leaves the menu inactive, and its title sits under a separate holder rather than
		// under the menu itself.
		T menu = Root(name).AddComponent<T>();
		menu.RootTransform = menu.transform;
		menu.TitleTransform = Title(name + "Title");
		menu.PreviousMenu = previous;
		return menu;
	}

	static GameObject Root(string name)
	{
		GameObject root = new GameObject(name);
		// Inactive from creation, so no component added later starts until SetActive(true).
		root.SetActive(false);
		return root;
	}

	static GameObject Obj(string name, Transform parent)
	{
		// The object itself is active, but it still counts as inactive while any parent is.
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	static T Add<T>(string name, Transform parent) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	static UILabel Label(string name, Transform parent)
	{
		return Add<UILabel>(name, parent);
	}

	static T Button<T>(string name, Transform parent) where T : Component
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<UISprite>();
		go.AddComponent<UIButton>();
		// For any T other than UIButton (or UISprite), GetComponent normally returns null, so T is
		// added beside the sprite and the button.
		T component = go.GetComponent<T>();
		if (component == null)
		{
			component = go.AddComponent<T>();
		}
		return component;
	}

	static ParticleSystem Particle()
	{
		GameObject go = LevelScene.Prefab("BuyParticle");
		go.AddComponent<Renderer>();
		ParticleSystem particle = go.AddComponent<ParticleSystem>();
		// With loop off, each Play shows the burst once.
		particle.loop = false;
		return particle;
	}

	static LevelDataList Levels(string name, Transform parent, int count)
	{
		LevelDataList list = Add<LevelDataList>(name + "Levels", parent);
		list.LevelData = LevelList(name, count);
		return list;
	}

	// The levels of a list (Survival or Campaign) as the scene's data lists hold them; each names its level scene.
	public static LevelData[] LevelList(string name, int count)
	{
		// For example, with name "Campaign" and i = 2 the level is "Campaign3", needing 300 kills,
		// with leaderboard "leaderboard_Campaign3". A count of 0 gives an empty array.
		LevelData[] list = new LevelData[count];
		for (int i = 0; i < count; i++)
		{
			LevelData level = list[i] = new LevelData();
			level.LevelName = name + (i + 1);
			level.LevelDescription = "Level " + (i + 1) + " of " + name;
			level.LeaderBoard = "leaderboard_" + level.LevelName;
			level.WinText = level.LevelName + " is clear.";
			level.LoseText = "The zombies got you in " + level.LevelName + ".";
			level.UnlockData = new LevelUnlockData();
			level.UnlockData.NeededKills = 100 * (i + 1);
			// Only campaign levels are chained: each one's NextLevel is set once the following
			// level exists. The last one's NextLevel is left unset.
			if (name == "Campaign" && i > 0)
			{
				list[i - 1].NextLevel = level;
			}
		}
		return list;
	}

	static GameObject Registered(string name)
	{
		// The cast turns a failed lookup into null, which callers that go on to read from the
		// result do not check for.
		return (GameObject)Resources.Load(name, typeof(GameObject));
	}

	static WeaponSelectData Weapon(string name, int cost)
	{
		WeaponSelectData data = new WeaponSelectData();
		// A name that Resources cannot load gives null here, and calling GetComponent on it then
		// throws.
		data.WeaponPrefab = Registered(name).GetComponent<Weapon>();
		data.Cost = cost;
		data.WeaponDescription = name + ": description";
		data.FlavorText = name + ": flavor";
		return data;
	}

	static WeaponSelectButton SelectButton(GameObject go)
	{
		go.AddComponent<UISprite>();
		go.AddComponent<UIButton>();
		WeaponSelectButton button = go.AddComponent<WeaponSelectButton>();
		button.LockedOverlay = Obj("Locked", go.transform);
		button.WeaponName = Label("Name", go.transform);
		button.AmmoLabel = Label("Ammo", go.transform);
		button.CostLabel = Label("Cost", go.transform);
		button.WeaponSpriteRenderer = Add<UI2DSprite>("Sprite", go.transform);
		return button;
	}

	static WeaponPanel Panel(string name, Transform parent, WeaponSelectDataList primaries, WeaponSelectDataList secondaries, WeaponSelectDataList specials)
	{
		WeaponPanel panel = Add<WeaponPanel>(name, parent);
		panel.PrimaryWeapons = primaries;
		panel.SecondaryWeapons = secondaries;
		panel.SpecialWeapons = specials;
		panel.Primary = PanelItem("Primary", panel.transform);
		panel.Weapon1 = PanelItem("Weapon1", panel.transform);
		panel.Weapon2 = PanelItem("Weapon2", panel.transform);
		panel.SpecialItem = PanelItem("SpecialItem", panel.transform);
		return panel;
	}

	static WeaponPanelItem PanelItem(string name, Transform parent)
	{
		WeaponPanelItem item = Add<WeaponPanelItem>(name, parent);
		item.NameLabel = Label("Name", item.transform);
		item.WeaponSprite = Add<SpriteRenderer>("Sprite", item.transform);
		return item;
	}

	static SkillsDataList Skills(string name, Transform parent)
	{
		SkillsDataList list = Add<SkillsDataList>(name + "Skills", parent);
		// Each list has four skills with Level 1 to 4 and a fresh sprite from
		// LevelScene.NewSprite.
		list.DataList = new SkillsData[4];
		for (int i = 0; i < 4; i++)
		{
			SkillsData skill = list.DataList[i] = new SkillsData();
			skill.Name = name + " " + (i + 1);
			skill.Description = skill.Name + ": description";
			skill.Flavor = skill.Name + ": flavor";
			skill.Level = i + 1;
			skill.Image = LevelScene.NewSprite();
		}
		return list;
	}

	static GameObject SkillButtons(string name, Transform parent, SkillsInfoPanel info)
	{
		GameObject buttons = Obj(name + "Buttons", parent);
		for (int i = 0; i < 4; i++)
		{
			// The buttons are named Smarts1 to Smarts4 and so on. Nothing here ties a button to
			// its skill data; they share only the info panel.
			SkillsButton button = Button<SkillsButton>(name + (i + 1), buttons.transform);
			button.InfoPanel = info;
			button.StartColor = Color.white;
			button.Name = Label("Name", button.transform);
			button.Level = Label("Level", button.transform);
			button.Image = Add<SpriteRenderer>("Image", button.transform);
		}
		return buttons;
	}

	static Transform Title(string name)
	{
		// Each holder is created as an inactive root, so every title starts hidden until its
		// holder is switched on.
		GameObject holder = Root(name + "Holder");
		return Obj(name, holder.transform).transform;
	}

	static Transform Point(string name, float x, float y)
	{
		GameObject point = new GameObject(name);
		// The points are created at the scene root, so the position set here is also their world
		// position.
		point.transform.position = new Vector3(x, y, 0);
		return point.transform;
	}
}
