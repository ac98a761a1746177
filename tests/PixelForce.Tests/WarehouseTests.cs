/*
 * Covers the warehouse bonus run from the menu window to its end, the cooldown saved under
 * warehouseTime and shortened by ads, and the crate shop paid in pixel coins. StartRun registers
 * the Warehouse scene built by WarehouseScene, boots, gives the menu a star prefab, builds the
 * start window with StartInfos and clicks its enter button. Warehouse attaches the run handler
 * with one crate kind whose LootBox drops two cash items, and both the scene and the shop test use
 * it. Collect moves the player onto a loot item and steps two frames.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Issue 22: the warehouse bonus run, its cooldown and ads, its shop (meta.md J9, J10)
public class WarehouseTests
{
	[Fact]
	public void RunSavesTheCooldownCollectsCrateCashAndStopsInputAtTimeZero()
	{
		StartRun();
		// warehouseTime holds DateTime ticks; starting the run must have saved a time within a
		// minute of now.
		Assert.InRange(DateTime.Now.Ticks - PFSaveData.instance.getValue<long>("warehouseTime"), 0, TimeSpan.TicksPerMinute);
		Assert.Null(LoadoutInfos.instance.perk);

		LootBox crate = null;
		// Waits up to 100 frames for the spawner to drop a crate; !crate uses Unity's object truth
		// test and stays true while none is found.
		for (int i = 0; i < 100 && !crate; i++)
		{
			EngineHost.Step();
			crate = UnityEngine.Object.FindObjectOfType<LootBox>();
		}
		// Five damage against the crate's single hitpoint breaks it, and 0.4 s lets its loot
		// appear before every cash item is collected.
		crate.GetComponent<Hitpoints>().ApplyDamage(5f, PFGameHandler.instance.player.gameObject);
		EngineHost.StepSeconds(0.4f);
		foreach (LootItem loot in UnityEngine.Object.FindObjectsOfType<LootItemCashPixelCoin>())
		{
			Collect(loot);
		}

		WarehouseHandler run = WarehouseHandler.instance;
		// The crate drops two cash items and the bound expects at least 10 from each; the saved
		// cash must equal what the run collected.
		Assert.True(run.collectedCash >= 2 * 10);
		Assert.Equal(run.collectedCash, SaveKeys.getCash());
		Assert.True(PFInput.enabled);
		// After the 3 s timer plus 1.5 s, input is off, the in-game GUI is hidden, the Done flag
		// is set and the game is back in the menu.
		EngineHost.StepSeconds(run.timeLeft + 1.5f);
		Assert.False(PFInput.enabled);
		Assert.False(PFGameHandler.instance.tmpGuiIngameObject.activeSelf);
		Assert.True(run.animator.GetBool("Done"));
		Assert.True(PFGameHandler.instance.isInMenu());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void UpgradeLootNamesAnUpgradableItemAndIsSavedAtTheEnd()
	{
		StartRun();
		GameObject loot = EngineHost.Prefab("UpgradeLoot");
		loot.AddComponent<Rigidbody2D>().gravityScale = 0f;
		loot.AddComponent<CircleCollider2D>().isTrigger = true;
		loot.AddComponent<LootItemRandomUpgrade>();
		LootItem none = UnityEngine.Object.Instantiate(loot).GetComponent<LootItem>();
		EngineHost.Step();
		// == null uses Unity's overloaded equality, which is true once the object is destroyed:
		// before the pistol gets prices, the upgrade loot is gone after one frame.
		Assert.True(none == null);

		ItemInfo info = Prefabs.Pistol.GetComponent<ItemInfo>();
		// Two price levels give the pistol a level to upgrade to, which ends up saved as 2.
		info.prices = new[] { new ItemInfo.Prices { priceCash = 100 }, new ItemInfo.Prices { priceCash = 200 } };
		LootItem upgrade = UnityEngine.Object.Instantiate(loot, new Vector3(3f, 1f, 0f), Quaternion.identity).GetComponent<LootItem>();
		EngineHost.StepSeconds(0.4f);
		Collect(upgrade);
		Assert.Same(info, WarehouseHandler.instance.typeOfUpgrade);
		// The level is checked after the run ends, three seconds past its timer, when the upgrade
		// window is shown.
		EngineHost.StepSeconds(WarehouseHandler.instance.timeLeft + 3f);

		Assert.Equal(2, SaveKeys.getItemLevel(info.linkedItem));
		Assert.True(WarehouseHandler.instance.upgradeWindow.activeSelf);
	}

	[Fact]
	public void CooldownIsTwelveHoursAndEachOfThreeAdsTakesTwoHoursOff()
	{
		Game.Setup();
		Game.Boot();
		PFSaveData.instance.saveValue("warehouseTime", DateTime.Now.Ticks);
		WarehouseStartInfos infos = StartInfos();
		ButtonHandler adButton = infos.reduceTimeButton.AddComponent<ButtonHandler>();
		EngineHost.Step();
		Assert.False(infos.thisButton.interactable);
		// Right after the save, with nearly twelve hours left, entering is disabled and the text
		// starts with "Come back in: 1".
		Assert.StartsWith("Come back in: 1", infos.buttonText.text);

		for (int i = 0; i < 3; i++)
		{
			// Deactivating and reactivating calls OnDisable and OnEnable on the window's
			// components before each ad.
			infos.gameObject.SetActive(false);
			infos.gameObject.SetActive(true);
			Vungle.MakeAdAvailable();
			adButton.playVungleVid();
		}
		EngineHost.StepSeconds(1f);

		long waited = DateTime.Now.Ticks - PFSaveData.instance.getValue<long>("warehouseTime");
		// Three ads at two hours each move the saved time six hours back; the bound allows a
		// minute for the test's own running time.
		Assert.InRange(waited, 6 * TimeSpan.TicksPerHour, 6 * TimeSpan.TicksPerHour + TimeSpan.TicksPerMinute);
		Assert.False(infos.reduceTimeButton.activeSelf);
		// About six hours remain, so the text starts with "Come back in: 0", and the ad button is
		// hidden after its third use.
		Assert.StartsWith("Come back in: 0", infos.buttonText.text);
	}

	[Fact]
	public void CrateColourIsBoughtOnceWithPixelCoinsAndThenSpawns()
	{
		Game.Setup();
		Game.Boot();
		SaveKeys.addPixelCoins(80);
		WarehouseShopButton shop = null;
		EngineHost.Build(() =>
		{
			GameObject go = Prefabs.UIChild(new GameObject("Canvas"), "WarehouseShop");
			WarehouseConfirmation confirmation = go.AddComponent<WarehouseConfirmation>();
			MenuUI.Wire(confirmation, go);
			// Clicks on the buy button reach buyUprade only through this listener.
			confirmation.buttonBuy.onClick.AddListener(confirmation.buyUprade);
			shop = Prefabs.UIChild(go, "GreenCrate").AddComponent<WarehouseShopButton>();
			shop.confirmation = confirmation;
			shop.itemPrice = 50;
			shop.id = 1;
			MenuUI.Wire(shop, shop.gameObject);
		});

		shop.onButtonPress();
		shop.confirmation.buttonBuy.OnPointerClick(null);
		// The second press and click must not charge again: 80 minus one 50 price leaves 30.
		shop.onButtonPress();
		shop.confirmation.buttonBuy.OnPointerClick(null);

		Assert.Equal(30, SaveKeys.getPixelCoins());
		Assert.True(PFSaveData.instance.getValue<bool>("BoughtChestGreen"));
		Assert.Equal("Bought!", shop.txtPrice.text);
		Assert.False(shop.confirmation.buttonBuy.interactable);
		WarehouseHandler run = Warehouse(new GameObject("Spawn"));
		run.crates[0].saveDataString = "BoughtChestGreen";
		run.crates[0].maxAmountPerWarehouse = 1;
		// With a cap of one per warehouse, the bought crate is drawn once and the next draw
		// returns null.
		Assert.Same(run.crates[0].crate, run.getRandomCrate());
		Assert.Null(run.getRandomCrate());
	}

	// The player walks onto the loot
	static void Collect(LootItem loot)
	{
		PFGameHandler.instance.player.transform.position = loot.transform.position;
		EngineHost.Step(2);
	}

	// The menu's warehouse window (enter button: applyStartInfos, then openWarehouse), pressed; the run's player spawned
	static void StartRun()
	{
		Game.Setup();
		EngineHost.RegisterScene("Warehouse", WarehouseScene);
		Game.Boot();
		GameObject star = EngineHost.Prefab("Star");
		star.AddComponent<Image>();
		star.AddComponent<ShopStar>();
		MainUIHandler.instance.uiHelper.starPrefab = star;
		WarehouseStartInfos infos = StartInfos();
		ButtonHandler enter = infos.thisButton.gameObject.AddComponent<ButtonHandler>();
		// Listeners run in the order they were added, so the start infos are applied before the
		// warehouse opens.
		infos.thisButton.onClick.AddListener(infos.applyStartInfos);
		infos.thisButton.onClick.AddListener(enter.openWarehouse);
		EngineHost.Step();
		Assert.Equal("Enter the warehouse!", infos.buttonText.text);
		infos.thisButton.OnPointerClick(null);
		// Three frames let the Warehouse scene load and the run's player spawn.
		EngineHost.Step(3);
	}

	static WarehouseStartInfos StartInfos()
	{
		WarehouseStartInfos infos = null;
		EngineHost.Build(() =>
		{
			GameObject go = Prefabs.UIChild(new GameObject("Canvas"), "WarehouseWindow");
			infos = go.AddComponent<WarehouseStartInfos>();
			infos.primaryWeapon = Prefabs.Rifle.GetComponent<Weapon>();
			infos.secondaryWeapon = Prefabs.Pistol.GetComponent<Weapon>();
			infos.item = Prefabs.Medipack.GetComponent<Item>();
			MenuUI.Wire(infos, go);
		});
		return infos;
	}

	// The "Warehouse" scene: ground, spawn point, camera, the run (3 s, two crates for its three spawns) and the crate spawner above the player
	static void WarehouseScene()
	{
		GameObject ground = new GameObject("Ground");
		ground.layer = LayerMask.NameToLayer("StaticCollision");
		ground.transform.position = new Vector3(0f, -0.5f, 0f);
		ground.AddComponent<BoxCollider2D>().size = new Vector2(40f, 1f);
		GameObject spawn = new GameObject("Respawn");
		spawn.tag = "Respawn";
		spawn.transform.position = new Vector3(0f, 1f, 0f);
		GameObject cameraObject = new GameObject("Main Camera");
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>().orthographic = true;

		GameObject spawner = new GameObject("SpawnBoxPosition");
		// The spawner sits 6 units above the ground's top at y 0 and drops a crate every second.
		spawner.transform.position = new Vector3(0f, 6f, 0f);
		SpawnBoxPosition spawnBox = spawner.AddComponent<SpawnBoxPosition>();
		spawnBox.spawnIntervall = 1f;
		spawnBox.particleSystemToSpawn = EngineHost.Prefab("Dust");
		WarehouseHandler run = Warehouse(spawner);
		run.timeLeft = 3f;
		run.crates[0].maxAmountPerWarehouse = 2;
	}

	// The run (WarehouseHandler with its texts and windows) dropping one crate kind: 2 cash loot
	static WarehouseHandler Warehouse(GameObject go)
	{
		GameObject cash = EngineHost.Prefab("CashLoot");
		cash.AddComponent<Rigidbody2D>().gravityScale = 0f;
		cash.AddComponent<CircleCollider2D>().isTrigger = true;
		cash.AddComponent<LootItemCashPixelCoin>();
		GameObject crate = EngineHost.Prefab("WarehouseCrate");
		crate.tag = "Crate";
		crate.AddComponent<Hitpoints>().hitpoints = 1f;
		crate.AddComponent<Death>();
		crate.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
		crate.AddComponent<BoxCollider2D>();
		crate.AddComponent<LootBox>().objecstsToSpawn = new[] { new LootBox.ObjectSpawn { objectToSpawn = cash, amount = 2 } };

		WarehouseHandler run = go.AddComponent<WarehouseHandler>();
		// Callers lower maxAmountPerWarehouse from this 999 where a limit matters.
		run.crates = new[] { new WarehouseHandler.CrateList { crate = crate, probability = 1f, maxAmountPerWarehouse = 999 } };
		MenuUI.Wire(run, go);
		run.textTimeLeft.gameObject.AddComponent<Animator>();
		return run;
	}

}
