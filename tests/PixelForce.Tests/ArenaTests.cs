using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Prefabs;

/// <summary>
/// Issue 17: the arena chosen on the world map, its waves, cash per kill, pickup rounds, the results on the player's
/// death with the record and the unlock tiers, and the arena upgrade shop.
/// </summary>
public class ArenaTests
{
	private const string ArenaName = "Desert Arena";
	/// <summary>
	/// The save key the arena keeps its best wave under, here "arenaDesert Arena_maxWave"; it must
	/// match the key the game writes.
	/// </summary>
	private const string RecordKey = "arena" + ArenaName + "_maxWave";

	[Fact]
	public void KillingAWavesMobsStartsTheNextWaveAndPaysCash()
	{
		// An item interval of 5 keeps pickup rounds out of the first waves, so clearing a wave
		// leads straight to the next one.
		Arena arena = StartArena(5);
		// The first wave of the scene holds two mobs.
		Assert.Equal(2, Mobs().Length);
		int cash = SaveKeys.getCash();

		KillMobs();
		// Two kills at a cashPerKill of 10 give 20; no shop upgrade is bought, so the per-upgrade
		// raise adds nothing.
		Assert.Equal(cash + 20, SaveKeys.getCash());
		Assert.Equal(20, PFGameHandler.instance.currentArena.cashEarned);
		Assert.Equal("Kills: 2", arena.arenaCanvasScript.killsText.text);
		// The wave number only moves on when the next wave spawns, not when the last mob dies.
		Assert.Equal(1, arena.currentWave);
		Assert.Empty(Mobs());

		// 2.1 s is past the pause before the next wave; the second wave holds a single mob.
		EngineHost.StepSeconds(2.1f);
		Assert.Single(Mobs());
		Assert.Equal("Wave 2", arena.arenaCanvasScript.waveText.text);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PlayersDeathSavesTheRecordAndGrantsTheReachedTiers()
	{
		StartArena(5);
		ClearWave();
		ClearWave();
		// Read after both clears, so the kill cash is left out and only the tier rewards count
		// below.
		int cash = SaveKeys.getCash();
		int coins = SaveKeys.getPixelCoins();

		PFGameHandler.instance.player.GetComponent<Death>().Kill();
		IngameUIHandler gui = PFGameHandler.instance.tmpGuiIngameObject.GetComponent<IngameUIHandler>();
		Assert.True(gui.ingameAnimator.GetBool("TriggerDeathArena"));
		// the "TriggerDeathArena" clip's animation event
		gui.SendMessage("applyArenaGUIComplete");

		// Two cleared waves give a record of 2, which reaches tier 1 (wave 1, 500$) and tier 2
		// (wave 2, 5 coins) but not tier 3 (wave 10).
		Assert.Equal(2, PFSaveData.instance.getValue<int>(RecordKey));
		Assert.Equal("Wave reached: 2", gui.arenaGUIScript.textWaveReached.text);
		Assert.Equal(cash + 500, SaveKeys.getCash());
		// Only the first tier is paid at once; the coins wait for the unlock queue.
		Assert.Equal(coins, SaveKeys.getPixelCoins());
		// the second reached tier follows on the "next" button; the third (wave 10) is not reached
		gui.arenaGUIScript.checkUnlockQueue();
		Assert.Equal(coins + 5, SaveKeys.getPixelCoins());
		gui.arenaGUIScript.checkUnlockQueue();
		Assert.False(PFSaveData.instance.getValue<bool>("desertSkin"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PickupRoundOffersItemsAndTakingOneStartsTheNextWave()
	{
		// An item interval of 1 lets a pickup round come after the cleared waves.
		Arena arena = StartArena(1);
		ClearWave();
		KillMobs();
		EngineHost.StepSeconds(1.6f);

		PickupBase[] offers = Object.FindObjectsOfType<PickupBase>();
		// One offer for each entry of pickupHandler.pickups (Chest and Haste).
		Assert.Equal(2, offers.Length);
		// The ammo pickup at "AmmoPlace" is a Pickups, not a PickupBase, so it is counted apart
		// from the offers.
		Assert.Single(Object.FindObjectsOfType<Pickups>());
		Assert.Empty(Mobs());

		// Putting the player on the offer's trigger collider takes it; the frames that follow
		// remove the other offer.
		PFGameHandler.instance.player.transform.position = offers[0].transform.position;
		EngineHost.Step(3);
		PickupBase taken = Assert.Single(Object.FindObjectsOfType<PickupBase>());
		Assert.True(taken.isActivated());
		Assert.Equal(2, arena.currentWave);
		EngineHost.StepSeconds(2.1f);
		Assert.NotEmpty(Mobs());
		// The offers were made with allowMultiple false, so the taken one is remembered for later
		// rounds.
		Assert.Single(ArenaPickupSpawn.spawnedPickups);

		// leaving the arena forgets the taken item, so the next run may offer it again
		PFGameHandler.instance.player.GetComponent<Death>().Kill();
		EngineHost.Step();
		new GameObject("Quit").AddComponent<ButtonHandler>().closeArena();
		Assert.Empty(ArenaPickupSpawn.spawnedPickups);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void EveryTenthWaveRaisesTheMobsHitpoints()
	{
		// An item interval of 50 keeps every pickup round out of the way up to wave 10.
		Arena arena = StartArena(50);
		Assert.Equal(2f, Mobs()[0].GetComponent<Hitpoints>().hitpoints);
		// Set by hand so that one clear reaches wave 10 without playing nine waves.
		arena.currentWave = 9;
		ClearWave();
		Assert.Equal(10, arena.currentWave);
		// Wave 10 doubles the mobs' 2 hitpoints to 4.
		Assert.All(Mobs(), mob => Assert.Equal(4f, mob.GetComponent<Hitpoints>().hitpoints));
		Assert.True(arena.arenaCanvasScript.moreHPText.gameObject.activeSelf);
	}

	[Fact]
	public void BoughtUpgradeTakesItsPriceRaisesItsLevelAndAppliesAtSpawn()
	{
		// The purchase runs in the menu before the arena starts, so the upgrade is already in
		// place when the player spawns.
		StartArena(5, () =>
		{
			SaveKeys.addCash(1000);
			DefaultBuyButton button = ShopButton("arenaExtraHP");
			DefaultBuyConfirmWindow confirm = button.confirmWindow;
			button.onButtonPress();
			// Level 0 costs the base price of 100$; each level multiplies it by 2, so the next
			// costs 200$.
			Assert.Equal("100$", confirm.buttonPriceCash.text);
			confirm.buyItem(false);
			Assert.Equal(900, SaveKeys.getCash());
			Assert.Equal(1, button.getItemLevel());
			// The label reads one above getItemLevel, so level 1 shows "Lvl. 2".
			Assert.Equal("Lvl. 2", button.buttonTextLevelInfo.text);
			Assert.Equal("200$", confirm.buttonPriceCash.text);
			confirm.buyItem(false);
			// 1000 - 100 - 200 = 700.
			Assert.Equal(700, SaveKeys.getCash());
			// maxLevel is 2, so after the second buy there is no price and the cash button is
			// turned off.
			Assert.Equal("max", confirm.buttonPriceCash.text);
			Assert.False(confirm.buttonBuyCash.interactable);
		});

		Hitpoints hp = PFGameHandler.instance.playerHP;
		// A base of 3 plus one per bought level of "arenaExtraHP", here 2.
		Assert.Equal(3f + 2f, hp.maxHitpoints);
		Assert.Equal(hp.maxHitpoints, hp.hitpoints);
	}

	private static GameObject[] Mobs()
	{
		return GameObject.FindGameObjectsWithTag("Enemy");
	}

	private static void KillMobs()
	{
		foreach (GameObject mob in Mobs())
		{
			mob.GetComponent<Death>().Kill();
		}
		// One frame lets the kills take effect before anything is checked.
		EngineHost.Step();
	}

	private static void ClearWave()
	{
		KillMobs();
		// 2.1 s is enough for the next wave to spawn, as the first test shows.
		EngineHost.StepSeconds(2.1f);
	}

	// an arena shop button (100$, price x2 per level, 2 levels) with its confirm window
	private static DefaultBuyButton ShopButton(string saveString)
	{
		DefaultBuyButton button = null;
		EngineHost.Build(() =>
		{
			GameObject window = UIChild(new GameObject("ArenaShop"), "ConfirmWindow");
			DefaultBuyConfirmWindow confirm = window.AddComponent<DefaultBuyConfirmWindow>();
			confirm.itemTitle = TextChild(window, "Title");
			confirm.itemBigDesc = TextChild(window, "Desc");
			confirm.itemImage = ImageChild(window, "Image");
			confirm.buttonBuyCash = UIChild(window, "BuyCash").AddComponent<Button>();
			confirm.buttonPriceCash = TextChild(window, "PriceCash");
			confirm.buttonBuyPixelcoins = UIChild(window, "BuyCoins").AddComponent<Button>();
			confirm.buttonPricePixelcoins = TextChild(window, "PriceCoins");
			button = UIChild(window.transform.parent.gameObject, saveString).AddComponent<DefaultBuyButton>();
			button.saveString = saveString;
			button.itemPriceCash = 100;
			button.levelable = true;
			button.priceIncreaseMultiplier = 2f;
			button.maxLevel = 2;
			button.buttonDescString = saveString;
			button.buttonTextDesc = TextChild(button.gameObject, "Desc");
			button.buttonImage = ImageChild(button.gameObject, "Image");
			button.buttonTextLevelInfo = TextChild(button.gameObject, "Level");
			button.confirmWindow = confirm;
		});
		return button;
	}

	// boot, (inMenu), the arena button on the world map, "Play"; steps until the first wave has spawned
	private static Arena StartArena(int itemSpawnIntervall, System.Action inMenu = null)
	{
		Game.Setup();
		EngineHost.RegisterScene(ArenaName, () => ArenaScene(itemSpawnIntervall));
		// The GUI prefab gets its results window before Boot, so the copy made from the prefab
		// carries it.
		ArenaCompletedWindow();
		// The list is static and keeps taken items across tests, so each run starts it empty.
		ArenaPickupSpawn.spawnedPickups.Clear();
		Game.Boot();
		// The pickup handler only exists after Boot, so the offers are set here.
		PFGameHandler.instance.pickupHandler.pickups = new PickupBase[] { Offer<PickupChest>("Chest", false), Offer<PickupHaste>("Haste", false) };

		if (inMenu != null)
		{
			inMenu();
		}
		ButtonHandler arenaButton = null;
		EngineHost.Build(() => arenaButton = ArenaWindow());
		arenaButton.setArenaHightlighted(3);
		arenaButton.startArena();
		// 2.2 s covers the first wave's spawn after "Play".
		EngineHost.StepSeconds(2.2f);
		return Object.FindObjectOfType<Arena>();
	}

	// the arena's button (an ArenaInfo with three unlock tiers) and the arena window on the world map
	private static ButtonHandler ArenaWindow()
	{
		GameObject window = UIChild(GameObject.Find("LevelSelect"), "ArenaInfoWindow");
		ArenaInfoHandler handler = window.AddComponent<ArenaInfoHandler>();
		handler.arenaName = TextChild(window, "ArenaName");
		handler.maxWave = TextChild(window, "MaxWave");
		handler.unlockButton1 = UnlockButton(window);
		handler.unlockButton2 = UnlockButton(window);
		handler.unlockButton3 = UnlockButton(window);
		LevelHandler.instance.arenaInfoHandler = handler;

		GameObject button = UIChild(GameObject.Find("LevelHandler"), "ArenaButton");
		button.AddComponent<Button>();
		ArenaInfo info = button.AddComponent<ArenaInfo>();
		info.ID = 1;
		info.arenaName = ArenaName;
		info.worldID = 3;
		// Tier thresholds 1, 2 and 10 let two cleared waves reach exactly the first two tiers.
		info.unlock1 = new ArenaInfo.Unlock { waveAt = 1, textDesc = "500$", cash = 500, saveDataString = "" };
		info.unlock2 = new ArenaInfo.Unlock { waveAt = 2, textDesc = "5 Pixelcoins", pixelCoins = 5, saveDataString = "" };
		info.unlock3 = new ArenaInfo.Unlock { waveAt = 10, textDesc = "Desert skin", saveDataString = "desertSkin" };
		return button.AddComponent<ButtonHandler>();
	}

	private static ArenaUnlockButton UnlockButton(GameObject window)
	{
		GameObject tier = UIChild(window, "Unlock");
		ArenaUnlockButton button = tier.AddComponent<ArenaUnlockButton>();
		button.textWave = TextChild(tier, "Wave");
		button.textUnlockDesc = TextChild(tier, "Desc");
		button.textUnlockedOrNot = TextChild(tier, "UnlockedOrNot");
		button.imgUnlocked = ImageChild(tier, "Unlocked");
		button.imgItemToUnlock = ImageChild(tier, "Item");
		return button;
	}

	// the results window of the GUI prefab, shown by the "TriggerDeathArena" clip
	private static void ArenaCompletedWindow()
	{
		GameObject gui = Prefabs.GuiIngame;
		GameObject window = UIChild(gui, "ArenaCompleted");
		ArenaCompletedGUI results = window.AddComponent<ArenaCompletedGUI>();
		results.textWaveReached = TextChild(window, "WaveReached");
		results.textOldRecord = TextChild(window, "OldRecord");
		results.textKills = TextChild(window, "Kills");
		results.cashEarned = TextChild(window, "CashEarned");
		results.animReference = window.AddComponent<AnimatorReference>();
		results.animReference.animator = gui.GetComponent<Animator>();
		results.yusItemName = TextChild(window, "UnlockedName");
		results.yusImage = ImageChild(window, "UnlockedImage");
		gui.GetComponent<IngameUIHandler>().arenaGUIScript = results;
	}

	private static PickupBase Offer<T>(string name, bool allowMultiple) where T : PickupBase
	{
		GameObject go = EngineHost.Prefab(name);
		// A sprite and a trigger collider let the player touch the offer; probability 1 lets
		// either one be drawn.
		go.AddComponent<SpriteRenderer>().sprite = new Sprite();
		go.AddComponent<BoxCollider2D>().isTrigger = true;
		T pickup = go.AddComponent<T>();
		pickup.displayName = name;
		pickup.probability = 1f;
		pickup.allowMultiple = allowMultiple;
		return pickup;
	}

	// the arena scene: ground, spawn point, the HUD's "ArenaCanvas", two mob spawn places, two pickup offer places,
	// one ammo place; waves of two mobs and one mob
	private static void ArenaScene(int itemSpawnIntervall)
	{
		GameObject ground = new GameObject("Ground");
		ground.layer = LayerMask.NameToLayer("StaticCollision");
		// 60 units wide, so every place at x from -10 to 10 stands above the ground, whose top is
		// at y 0.
		ground.AddComponent<BoxCollider2D>().size = new Vector2(60f, 1f);
		ground.transform.position = new Vector3(0f, -0.5f, 0f);
		GameObject spawn = new GameObject("Respawn");
		spawn.tag = "Respawn";
		spawn.transform.position = new Vector3(0f, 1f, 0f);

		GameObject canvasObject = new GameObject("ArenaCanvas");
		ArenaCanvas canvas = canvasObject.AddComponent<ArenaCanvas>();
		canvas.waveText = TextChild(canvasObject, "Wave");
		canvas.killsText = TextChild(canvasObject, "Kills");
		canvas.moreHPText = TextChild(canvasObject, "MoreHP");

		Arena arena = new GameObject("Arena").AddComponent<Arena>();
		arena.waves = new Arena.Wave[] { new Arena.Wave { mobs = new GameObject[] { Prefabs.Enemy, Prefabs.Enemy } }, new Arena.Wave { mobs = new GameObject[] { Prefabs.Enemy } } };
		arena.mobSpawnPlaces = new ArenaMobSpawnPlace[] { Place("MobSpawn1", 10f).AddComponent<ArenaMobSpawnPlace>(), Place("MobSpawn2", -10f).AddComponent<ArenaMobSpawnPlace>() };
		arena.itemSpawnHandler = new GameObject("PickupSpawns").AddComponent<ArenaPickupHandler>();
		arena.itemSpawnHandler.pickupSpawns = new ArenaPickupSpawn[] { Place("Offer1", 4f).AddComponent<ArenaPickupSpawn>(), Place("Offer2", -4f).AddComponent<ArenaPickupSpawn>() };
		GameObject ammo = EngineHost.Prefab("AmmoPickup");
		ammo.AddComponent<SpriteRenderer>().sprite = new Sprite();
		ammo.AddComponent<Pickups>().pickupType = Pickups.PickupType.AMMO;
		ammo.GetComponent<BoxCollider2D>().isTrigger = true;
		arena.ammoPickup = ammo;
		arena.ammoPickupPositions = new Transform[] { Place("AmmoPlace", 7f).transform };
		arena.pickupBlacklist = new GameObject[0];
		arena.itemSpawnIntervall = itemSpawnIntervall;
		arena.cashPerKill = 10;
		arena.killCashIncreasePerShopUpgrade = 5;
	}

	private static GameObject Place(string name, float x)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, 1f, 0f);
		return go;
	}
}
