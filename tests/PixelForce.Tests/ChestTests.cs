/*
 * Drives the chest window through scripted menu sessions to check three things: a key opens a
 * stored chest and the kept roll arms the rifle in the next level; without keys the key shop opens
 * instead; and the free daily key depends on a reachable time server and a waiting chest. Menu
 * boots the game, swaps in three fixed rifle modifications and builds a wired chest window.
 * FreeButton can start a local time server on a free port and point PIXELFORCE_SERVER at it before
 * it adds the free button. Online tests must clear that variable and stop the server in finally,
 * because the environment is shared by the whole process.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Issue 21: chests, keys and the free daily key (meta.md J7, J8)
public class ChestTests
{
	[Fact]
	public void KeyOpensAChestAndTheKeptRollArmsTheNextLevelsWeapon()
	{
		ChestWindow window = Menu();
		ItemContainer container = MainUIHandler.instance.itemContainer;
		int seed = 0;
		// Searches for the first seed whose keyed roll lands on a modification other than index 0
		// ("Default"), so the weapon change shows up in the damage check.
		while (container.getRandomModification(true, seed).parentModification == 0)
		{
			seed++;
		}
		// The test relies on a seed always giving the same roll, so recomputing it gives what the
		// chest must hand out.
		ItemContainer.Modification expected = container.getRandomModification(true, seed);
		// The stored seed list is what the key opening uses up; the check after the click expects
		// it to be empty again.
		PFSaveData.instance.saveValue("chestKeySeeds", new List<int> { seed });
		SaveKeys.addChest(1);
		window.updateChestCount();

		window.openKey.OnPointerClick(null);
		// Fifteen simulated seconds give the roll bar time to finish before the compare window's
		// text is read.
		EngineHost.StepSeconds(15f);
		WindowItemCompare compare = window.itemCompareWindow;
		Assert.Contains(expected.Name, compare.textNewWeapon.text);
		compare.replaceWeapon();

		Assert.Equal(0, SaveKeys.getAmountChests());
		Assert.Empty(PFSaveData.instance.getValue<List<int>>("chestKeySeeds"));
		Assert.Equal(1, window.GetComponent<Animator>().GetTriggerCount("TriggerItemCompare"));
		Assert.Equal(expected.parentModification, PFSaveData.instance.getValue<int>("parentModification_rifleIdentifier"));
		Assert.Equal(expected.rolledStats, PFSaveData.instance.getValue<float[]>("currentMod_rolledStats_rifleIdentifier"));
		Game.SelectLevel();
		Game.StartLevel();
		EngineHost.Step(2);
		// The test expects the rifle's damage to be the chosen modification's damage times 1.5;
		// for "Heavy" that is 2 × 1.5 = 3, and for "Golden" it is 3 × 1.5 = 4.5.
		float damage = container.baseModifications[expected.parentModification].minDMGPerc * 1.5f;
		Assert.Equal(damage, PFGameHandler.instance.player.getPrimaryWeapon().baseDamage, 4);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void WithoutKeysTheKeyShopOpensAndTheChestStays()
	{
		ChestWindow window = Menu();
		SaveKeys.addChest(1);
		window.updateChestCount();

		// No key has been saved, so the click plays the key shop trigger and the chest stays
		// counted.
		window.openKey.OnPointerClick(null);

		Assert.Equal(1, window.GetComponent<Animator>().GetTriggerCount("TriggerKeyShop"));
		Assert.Equal(1, SaveKeys.getAmountChests());
	}

	[Fact]
	public void FreeKeyIsGivenOncePerServerDay()
	{
		ChestWindow window = Menu();
		SaveKeys.addChest(1);
		ButtonOpenFree free = FreeButton(window, true);
		try
		{
			// The text only becomes "Open free" once the server's time has come back, so this
			// waits out the request before the button state is checked.
			WaitFor(free, "Open free");
			Assert.True(free.button.interactable);
			free.button.OnPointerClick(null);
			// After the first click the text turns into a countdown, and the second click must not
			// add a second seed.
			WaitFor(free, "Open free in:");
			free.button.OnPointerClick(null);

			Assert.Single(PFSaveData.instance.getValue<List<int>>("chestKeySeeds"));
			// The saved day is the whole number of UTC days since the Unix epoch, truncated by the
			// int cast.
			Assert.Equal((int)(DateTime.UtcNow - DateTime.UnixEpoch).TotalDays, PFSaveData.instance.getValue<int>("openFreeDaysPast"));
			Assert.False(free.button.interactable);
		}
		finally
		{
			// Reset even when an assert fails, so later tests start offline with no listener on
			// the port.
			Environment.SetEnvironmentVariable("PIXELFORCE_SERVER", null);
			TimeServer.Stop();
		}
	}

	[Fact]
	public void FreeKeyIsRefusedWithoutAChestOrOffline()
	{
		ChestWindow window = Menu();
		ButtonOpenFree free = FreeButton(window, true);
		try
		{
			WaitFor(free, "Open free");
			// Even online, the button stays disabled because no chest has been added.
			Assert.False(free.button.interactable);
		}
		finally
		{
			Environment.SetEnvironmentVariable("PIXELFORCE_SERVER", null);
			TimeServer.Stop();
		}
		SaveKeys.addChest(1);
		// Switching the object off and on makes the button check again, this time with the server
		// stopped, which leads to the offline message.
		free.gameObject.SetActive(false);
		free.gameObject.SetActive(true);
		WaitFor(free, "No internet connection...");
		Assert.False(free.button.interactable);
	}

	static void WaitFor(ButtonOpenFree free, string text)
	{
		// Polls at most 500 times with a 5 ms real sleep between frames, so a slow background
		// request has about 2.5 seconds of wall time; the assert below then reports the last text
		// seen.
		for (int i = 0; i < 500 && !free.buttonText.text.StartsWith(text); i++)
		{
			EngineHost.Step();
			Thread.Sleep(5);
		}
		Assert.StartsWith(text, free.buttonText.text);
	}

	// The free button on the chest window (openChest, then the analytics), online through the time server's stand-in
	static ButtonOpenFree FreeButton(ChestWindow window, bool online)
	{
		if (online)
		{
			// Binding to port 0 makes the OS choose a free port; the probe is stopped so the time
			// server can take that port.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			TimeServer.Start(port);
			Environment.SetEnvironmentVariable("PIXELFORCE_SERVER", "http://127.0.0.1:" + port);
		}
		ButtonOpenFree free = null;
		EngineHost.Build(() =>
		{
			free = window.openFree.gameObject.AddComponent<ButtonOpenFree>();
			free.button = window.openFree;
			free.buttonText = window.openFree.GetComponentInChildren<Text>();
			// The listeners run in the order they are added, so openChest runs before the
			// analytics call on each click.
			free.button.onClick.AddListener(free.openChest);
			free.button.onClick.AddListener(free.FreechestAnalytics);
		});
		return free;
	}

	// The menu with three base modifications (Default; Heavy x2 damage, rare; Golden x3 damage, epic) for the rifle,
	// and the chest window with its roll bar and compare window
	static ChestWindow Menu()
	{
		Game.Setup();
		// One sprite for each of the three base modifications set below.
		Prefabs.Rifle.AddComponent<ItemModifications>().modificationSprites = new[] { new Sprite(), new Sprite(), new Sprite() };
		Game.Boot();
		// Set after Boot so these three replace whatever the container loaded.
		MainUIHandler.instance.itemContainer.baseModifications = new[]
		{
			Mod("Default", ItemContainer.Rarity.COMMON, 1f),
			Mod("Heavy", ItemContainer.Rarity.RARE, 2f),
			Mod("Golden", ItemContainer.Rarity.EPIC, 3f)
		};
		ChestWindow window = null;
		EngineHost.Build(() =>
		{
			GameObject go = Prefabs.UIChild(new GameObject("Canvas"), "ChestWindow");
			Animator animator = go.AddComponent<Animator>();
			go.AddComponent<AnimatorReference>().animator = animator;
			window = go.AddComponent<ChestWindow>();
			window.normalChest = Prefabs.UIChild(go, "NormalChest").AddComponent<ImageZoomInOut>();
			window.chestIndicator = Prefabs.UIChild(go, "ChestIndicator").AddComponent<ChestIndicator>();
			MenuUI.Wire(window.chestIndicator, window.chestIndicator.gameObject);
			window.itemCompareWindow = Prefabs.UIChild(go, "ItemCompare").AddComponent<WindowItemCompare>();
			MenuUI.Wire(window.itemCompareWindow, window.itemCompareWindow.gameObject);
			GameObject bar = Prefabs.UIChild(go, "Rollbar");
			bar.AddComponent<AudioSource>();
			bar.AddComponent<AnimatorReference>().animator = animator;
			window.rollbar = bar.AddComponent<Rollbar>();
			window.rollbar.windowItemCompare = window.itemCompareWindow.gameObject;
			// Seven roll bar tiles, each with a RollbarContainer and a child weapon image.
			window.rollbar.imgs = new RectTransform[7];
			for (int i = 0; i < window.rollbar.imgs.Length; i++)
			{
				GameObject tile = Prefabs.ImageChild(bar, "Tile" + i).gameObject;
				tile.AddComponent<RollbarContainer>().weaponImg = Prefabs.ImageChild(tile, "Weapon");
				window.rollbar.imgs[i] = tile.GetComponent<RectTransform>();
			}
			// Wire must fill the window's remaining fields, openKey and openFree among them,
			// because the next line and FreeButton use them.
			MenuUI.Wire(window, go);
			window.openKey.onClick.AddListener(window.openChestWithKey);
		});
		return window;
	}

	static ItemContainer.BaseModification Mod(string name, ItemContainer.Rarity rarity, float damage)
	{
		ItemContainer.BaseModification mod = new ItemContainer.BaseModification();
		mod.name = name;
		mod.rarity = rarity;
		// Equal probability for all three modifications.
		mod.probability = 1f;
		// Minimum and maximum are equal, so each modification's damage roll is fixed.
		mod.minDMGPerc = mod.maxDMGPerc = damage;
		return mod;
	}

}
