/*
 * Builds the Menu and Level scenes in code. Menu makes the game handler, the plugin manager, the
 * main UI with its items and loadout, and the world map with one flag. The flag carries the
 * LevelInfo and three objectives. The flag's levelName "Level1" is the registered scene name,
 * which PFGameHandler.OnSceneLoaded compares to set the LEVEL type. When that scene loads, the
 * handler finds the "Respawn"-tagged object and spawns the player there.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene files as code: the boot scene "Menu" (the persistent objects and the world map with one level flag) and
/// that level's scene. Registered with EngineHost.RegisterScene, so fields are set before Awake, as a scene file would.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Game.SelectLevel looks the flag up by this name with GameObject.Find, so it must stay
	/// unique.
	/// </summary>
	public const string FlagName = "LevelFlag1";

	public static void Menu()
	{
		// PFGameHandler first: the other objects' Awake/OnEnable use PFGameHandler.instance
		GameObject handler = new GameObject("GameHandler");
		PFGameHandler game = handler.AddComponent<PFGameHandler>();
		handler.AddComponent<PickupHandler>();
		game.mainSource = handler.AddComponent<AudioSource>();
		game.looseSound = new AudioClip();
		game.guiIngamePrefab = Prefabs.GuiIngame;
		game.currentSelectedCharacter = Prefabs.Character;
		// One colour per array, so getCurrentWorldColor returns it for currentWorld 0 and white
		// for any other index.
		game.worldColors = new Color[] { Color.green };
		game.worldButtonColors = new Color[] { Color.yellow };

		GameObject plugins = new GameObject("PluginManager");
		PluginGplay gplay = plugins.AddComponent<PluginGplay>();
		PluginFacebook facebook = plugins.AddComponent<PluginFacebook>();
		// PFGameHandler.OnSceneLoaded calls PFPluginManager.instance.pluginGplay.CountStars on
		// every Menu load, so both plugin references must be set.
		PFPluginManager pluginManager = plugins.AddComponent<PFPluginManager>();
		pluginManager.pluginGplay = gplay;
		pluginManager.pluginFacebook = facebook;

		GameObject worldmap = new GameObject("Worldmap");
		worldmap.AddComponent<Animator>();
		GameObject levelSelect = Prefabs.UIChild(Prefabs.UIChild(worldmap, "ChooseLevel Canvas"), "LevelSelect");

		GameObject ui = new GameObject("MainUI");
		ItemContainer items = ui.AddComponent<ItemContainer>();
		items.items = new GameObject[] { Prefabs.Rifle, Prefabs.Pistol, Prefabs.Medipack, Prefabs.Perk };
		ui.AddComponent<UIHelper>();
		MainUIHandler mainUI = ui.AddComponent<MainUIHandler>();
		mainUI.popup = Prefabs.Popup.GetComponent<Popup>();
		mainUI.worldmapAnimator = worldmap.GetComponent<Animator>();

		// after MainUIHandler: LoadoutInfos.Start looks the saved loadout up in MainUIHandler.instance.itemContainer
		LoadoutInfos loadout = new GameObject("LoadoutInfos").AddComponent<LoadoutInfos>();
		loadout.primaryWeapon = Prefabs.Rifle.GetComponent<Weapon>();
		loadout.secondaryWeapon = Prefabs.Pistol.GetComponent<Weapon>();
		loadout.item = Prefabs.Medipack.GetComponent<Item>();
		loadout.perk = Prefabs.Perk.GetComponent<ItemPerk>();

		// Game.StartLevel reaches the Play button through LevelHandler.instance.levelInfoHandler.
		GameObject levelHandlerObject = Prefabs.UIChild(Prefabs.UIChild(Prefabs.UIChild(levelSelect, "WorldMap"), "ScrollView"), "LevelHandler");
		LevelHandler levelHandler = levelHandlerObject.AddComponent<LevelHandler>();
		levelHandler.levelInfoHandler = BuildLevelInfoWindow(levelSelect);
		BuildFlag(levelHandlerObject);
	}

	static LevelInfoHandler BuildLevelInfoWindow(GameObject levelSelect)
	{
		GameObject window = Prefabs.UIChild(levelSelect, "LevelInfoWindow");
		// The level window starts hidden.
		window.SetActive(false);
		LevelInfoHandler info = window.AddComponent<LevelInfoHandler>();
		info.starOn = new Sprite();
		info.starOff = new Sprite();
		info.star1 = Prefabs.ImageChild(window, "Star1");
		info.star2 = Prefabs.ImageChild(window, "Star2");
		info.star3 = Prefabs.ImageChild(window, "Star3");
		info.checkmarkOn = new Sprite();
		info.checkmarkOff = new Sprite();
		info.mainObjective = Prefabs.TextChild(window, "MainObjective");
		info.cashMainObjective = Prefabs.TextChild(window, "CashMainObjective");
		info.sideObjective1 = Prefabs.TextChild(window, "SideObjective1");
		info.cashSideObjective1 = Prefabs.TextChild(window, "CashSideObjective1");
		info.sideObjective2 = Prefabs.TextChild(window, "SideObjective2");
		info.cashSideObjective2 = Prefabs.TextChild(window, "CashSideObjective2");
		info.levelName = Prefabs.TextChild(window, "LevelName");
		info.lockedMessage = Prefabs.UIChild(window, "LockedMessage");
		GameObject play = Prefabs.UIChild(window, "ButtonPlay");
		info.buttonPlay = play.AddComponent<Button>();
		// Game.StartLevel calls startLevel on this ButtonHandler through buttonPlay.
		play.AddComponent<ButtonHandler>();
		info.thisLevelUnlocksImg = Prefabs.ImageChild(window, "ThisLevelUnlocksImg");
		info.thisLevelUnlocksWindow = Prefabs.UIChild(window, "ThisLevelUnlocks");
		return info;
	}

	/// <summary>
	/// A level flag: child 0 the path to it, child 1 the flag image with the star row (FlagStarApply, 3 images);
	/// the flag's objectives in order: main, side 1, side 2
	/// </summary>
	static void BuildFlag(GameObject levelHandler)
	{
		GameObject flag = Prefabs.UIChild(levelHandler, FlagName);
		// Created first so that it becomes child 0.
		GameObject path = Prefabs.UIChild(flag, "PathToLevels");
		Prefabs.ImageChild(path, "Dot1");
		Prefabs.ImageChild(path, "Dot2");
		path.AddComponent<PathToLevels>();
		// Created second, so the flag image is child 1.
		GameObject image = Prefabs.ImageChild(flag, "Image").gameObject;
		GameObject starRow = Prefabs.UIChild(image, "FlagStarApply");
		Prefabs.ImageChild(starRow, "Star1");
		Prefabs.ImageChild(starRow, "Star2");
		Prefabs.ImageChild(starRow, "Star3");
		FlagStarApply stars = starRow.AddComponent<FlagStarApply>();
		stars.starOn = new Sprite();
		stars.starOff = new Sprite();

		flag.AddComponent<Image>();
		flag.AddComponent<Button>();
		flag.AddComponent<ButtonHandler>();
		LevelInfo level = flag.AddComponent<LevelInfo>();
		level.ID = 1;
		level.requiredID = -1;
		// This must equal the scene name registered in Game.Setup, or OnSceneLoaded won't mark the
		// scene as a level.
		level.levelName = Game.LevelScene;
		level.ingameLevelName = "First Contact";
		level.unlocked = true;
		level.worldID = 0;
		// The objectives are added in order, main then side 1 then side 2, with rewards of 100, 50
		// and 50. Game.PlayLevel's 30 s limit stays under the 60 s objective.
		flag.AddComponent<ObjectiveKillAllEnemies>().Reward = 100;
		flag.AddComponent<ObjectiveNoDamage>().Reward = 50;
		flag.AddComponent<ObjectiveTime>().amountSeconds = 60;
		flag.GetComponent<ObjectiveTime>().Reward = 50;
	}

	/// <summary>
	/// The level: ground, the spawn point, the camera, two enemies to the right of the spawn and a loot crate
	/// </summary>
	public static void Level()
	{
		GameObject ground = new GameObject("Ground");
		ground.layer = LayerMask.NameToLayer("StaticCollision");
		ground.transform.position = new Vector3(20f, -0.5f, 0f);
		// The ground is centred at x 20 and 60 wide, so it runs from x -10 to 50. Its top is at y
		// 0.
		ground.AddComponent<BoxCollider2D>().size = new Vector2(60f, 1f);

		GameObject spawn = new GameObject("Respawn");
		spawn.tag = "Respawn";
		spawn.transform.position = new Vector3(0f, 1f, 0f);

		GameObject cameraObject = new GameObject("Main Camera");
		cameraObject.tag = "MainCamera";
		cameraObject.transform.position = new Vector3(0f, 1f, -1f);
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographic = true;
		// PFGameHandler.startLevel stores this 5 as defaultCameraSize and adds ZoomAmount to it
		// every LateUpdate.
		camera.orthographicSize = 5f;
		cameraObject.AddComponent<CameraFollow>();
		cameraObject.AddComponent<AudioListener>();

		new GameObject("ImpactHandler").AddComponent<PFImpactHandler>();

		// The enemies stand at x 5 and 8, ahead of the spawn, and the crate at x 11. An enemy's y
		// of 0.8 is half its 1.6 collider, so its feet start on the ground top.
		Object.Instantiate(Prefabs.Enemy, new Vector3(5f, 0.8f, 0f), Quaternion.identity);
		Object.Instantiate(Prefabs.Enemy, new Vector3(8f, 0.8f, 0f), Quaternion.identity);
		Object.Instantiate(Prefabs.Crate, new Vector3(11f, 0.5f, 0f), Quaternion.identity);
	}
}
