/*
 * Checks the loadout list's buy buttons against the saved cash, pixel coins, item levels and ammo:
 * a cash upgrade and its refusal, pixel-coin upgrades up to the last price level with the
 * achievement steps they report, and an ammo refill. Shop builds a revolver with three price
 * levels, boots, appends it to the menu's item container and opens the weapon list. Select sends a
 * slot id through ButtonEvent, steps two frames, then applies the list button whose item has the
 * given display name.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Issue 20: the item shop in the loadout list (meta.md J5)
public class ShopTests
{
	[Fact]
	public void UpgradeWithEnoughCashTakesThePriceAndTooLittleCashIsRefused()
	{
		SelectWeaponList list = Shop(out GameObject revolver);
		SaveKeys.saveItemLevel(revolver.GetComponent<Item>(), 1);
		SaveKeys.addCash(250);
		ShopInitializer balance = null;
		// Arguments are evaluated left to right, so balance is already assigned when
		// balance.gameObject is read in the same call.
		EngineHost.Build(() => MenuUI.Wire(balance = new GameObject("Balance").AddComponent<ShopInitializer>(), balance.gameObject));

		Select(list, 1, "Revolver");
		Assert.True(list.buttonBuyCash.interactable);
		list.buttonBuyCash.OnPointerClick(null);
		EngineHost.StepSeconds(0.3f);

		// 250 minus the 200$ second price leaves 50, so going from level 1 to 2 costs prices[1];
		// the next 300$ step is out of reach, so the button turns non-interactable and another
		// click changes nothing.
		Assert.Equal(50, SaveKeys.getCash());
		Assert.Equal("50$", balance.textCash.text);
		Assert.Equal(2, SaveKeys.getItemLevel(revolver.GetComponent<Item>()));
		Assert.False(list.buttonBuyCash.interactable);
		list.buttonBuyCash.OnPointerClick(null);
		Assert.Equal(50, SaveKeys.getCash());
		Assert.Equal(2, SaveKeys.getItemLevel(revolver.GetComponent<Item>()));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PixelCoinsBuyUpToMaxLevelAndReportTheAchievements()
	{
		SelectWeaponList list = Shop(out GameObject revolver);
		SaveKeys.addPixelCoins(100);
		Select(list, 1, "Revolver");

		for (int i = 0; i < 4; i++)
		{
			list.buttonBuyPixelCoins.OnPointerClick(null);
			EngineHost.Step(2);
		}

		// The 60 coins spent equal 10 + 20 + 30, one price per level up to level 3; the fourth
		// click buys nothing and the pixel-coin button is then hidden.
		Assert.Equal(40, SaveKeys.getPixelCoins());
		Assert.Equal(3, SaveKeys.getItemLevel(revolver.GetComponent<Item>()));
		Assert.False(list.buttonBuyPixelCoins.gameObject.activeSelf);
		Assert.Equal(1, PlayGamesPlatform.Instance.achievementSteps[PluginGplay.achievementWeaponExpert.id]);
		Assert.Equal(1, PlayGamesPlatform.Instance.achievementSteps[PluginGplay.achievementWeaponGod.id]);
		Assert.True(PluginGplay.achievementWeaponNewbie.unlocked);
	}

	[Fact]
	public void AmmoIsRefilledUpToItsMaximum()
	{
		SelectWeaponList list = Shop(out GameObject revolver);
		ItemInfoAmmo rifle = Prefabs.Rifle.GetComponent<ItemInfoAmmo>();
		rifle.setCurrentAmmo(25);
		SaveKeys.addCash(120);
		Select(list, 0, "Rifle");

		list.buttonBuyCash.OnPointerClick(null);
		EngineHost.Step(2);

		// From 25 rounds the rifle is refilled to 30 for 50 of the 120$, and with a full magazine
		// neither buy button is offered.
		Assert.Equal(30, rifle.getCurrentAmmo());
		Assert.Equal(70, SaveKeys.getCash());
		Assert.False(list.buttonBuyCash.interactable);
		Assert.False(list.buttonBuyPixelCoins.gameObject.activeSelf);
	}

	// The menu with a revolver (3 levels: 100$/10#, 200$/20#, 300$/30#) and the loadout list with its buy buttons
	static SelectWeaponList Shop(out GameObject revolver)
	{
		Game.Setup();
		revolver = Weapon("Revolver");
		revolver.GetComponent<ItemInfo>().prices = new[] { 1, 2, 3 }.Select(i => new ItemInfo.Prices { priceCash = 100 * i, pricePixelCoins = 10 * i }).ToArray();
		Game.Boot();
		ItemContainer container = MainUIHandler.instance.itemContainer;
		// Appended after Boot and before MenuUI.WeaponList opens the list, so Select can find the
		// revolver's button by name.
		container.items = container.items.Concat(new[] { revolver }).ToArray();
		return MenuUI.WeaponList(true);
	}

	// a loadout slot button (ButtonEvent id), then the item's button in the list
	static void Select(SelectWeaponList list, int id, string name)
	{
		ButtonEvent.sendID(id);
		EngineHost.Step(2);
		// First throws when no button's item carries the given display name.
		list.GetComponentsInChildren<ButtonSelectWeapon>().First(b => b.linkedInfo.displayName == name).applySelectedWeapon();
	}

	static GameObject Weapon(string name)
	{
		GameObject go = EngineHost.Prefab(name);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite();
		go.AddComponent<AudioSource>();
		WeaponInfiniteAmmo weapon = go.AddComponent<WeaponInfiniteAmmo>();
		weapon.identifier = name.ToLower();
		weapon.cooldown = 0.2f;
		ItemInfoSingle info = go.AddComponent<ItemInfoSingle>();
		info.displayName = name;
		info.category = ItemInfo.CATEGORY.PISTOLS;
		info.linkedItem = weapon;
		return go;
	}

}
