using System.Linq;
using System.Reflection;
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
		EngineHost.Build(() => Wire(balance = new GameObject("Balance").AddComponent<ShopInitializer>(), balance.gameObject));

		Select(list, 1, "Revolver");
		Assert.True(list.buttonBuyCash.interactable);
		list.buttonBuyCash.OnPointerClick(null);
		EngineHost.StepSeconds(0.3f);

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
		container.items = container.items.Concat(new[] { revolver }).ToArray();
		return WeaponList();
	}

	// a loadout slot button (ButtonEvent id), then the item's button in the list
	static void Select(SelectWeaponList list, int id, string name)
	{
		ButtonEvent.sendID(id);
		EngineHost.Step(2);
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

	// The loadout window: the weapon list (its buttons under three contents), its stats panel and the two buy buttons
	static SelectWeaponList WeaponList()
	{
		GameObject star = EngineHost.Prefab("Star");
		star.AddComponent<Image>();
		star.AddComponent<ShopStar>();
		GameObject button = EngineHost.Prefab("WeaponButton");
		button.AddComponent<RectTransform>();
		button.AddComponent<Image>();
		ButtonSelectWeapon select = button.AddComponent<ButtonSelectWeapon>();
		select.starPrefab = star;
		Wire(select, button);
		SelectWeaponList list = null;
		EngineHost.Build(() =>
		{
			GameObject go = Prefabs.UIChild(new GameObject("Loadout"), "WeaponList");
			go.AddComponent<ScrollRect>();
			list = go.AddComponent<SelectWeaponList>();
			list.buttonPrefab = button;
			list.starPrefab = star;
			list.weaponStats = Prefabs.UIChild(go, "Stats").AddComponent<WeaponStats>();
			Wire(list.weaponStats, list.weaponStats.gameObject);
			Wire(list, go);
			list.ammoIndicator.AddComponent<Text>();
			foreach (Button buy in new[] { list.buttonBuyCash, list.buttonBuyPixelCoins })
			{
				BuyItem buyItem = buy.gameObject.AddComponent<BuyItem>();
				buyItem.payInPixelCoins = buy == list.buttonBuyPixelCoins;
				Wire(buyItem, buy.gameObject);
				buy.onClick.AddListener(buyItem.buyItem);
			}
		});
		return list;
	}

	// As the scene file wires a window: each empty UI field gets its own child object (under parent)
	static void Wire(Component target, GameObject parent)
	{
		foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.GetValue(target) != null || !(field.FieldType.Namespace ?? "").StartsWith("UnityEngine"))
			{
				continue;
			}
			GameObject child = Prefabs.UIChild(parent, field.Name);
			if (field.FieldType == typeof(GameObject))
			{
				field.SetValue(target, child);
			}
			else if (typeof(Transform).IsAssignableFrom(field.FieldType))
			{
				field.SetValue(target, child.transform);
			}
			else if (typeof(Component).IsAssignableFrom(field.FieldType))
			{
				field.SetValue(target, child.AddComponent(field.FieldType));
			}
		}
	}
}
