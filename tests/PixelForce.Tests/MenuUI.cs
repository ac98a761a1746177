using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Menu windows that only tests need, built as a scene file would hold them (shared by the menu jobs' tests).
static class MenuUI
{
	// As the scene file wires a window: each empty UI field gets its own child object (under parent)
	public static void Wire(Component target, GameObject parent)
	{
		foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// Fields already set are kept, and only UnityEngine types (UnityEngine.UI included)
			// get a child; the ?? covers types with no namespace.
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
				if (field.FieldType == typeof(Button))
				{
					// Each button gets a Text child to hold its label.
					Prefabs.TextChild(child, "Text");
				}
			}
		}
	}

	// The loadout window: the weapon list (its buttons under three contents), its stats panel and, for the shop, the
	// two buy buttons
	public static SelectWeaponList WeaponList(bool withBuyButtons)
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
			// This runs after weaponStats is set, because Wire leaves non-null fields alone and so
			// does not replace it.
			Wire(list, go);
			// ammoIndicator is wired as a bare GameObject, so its Text is added here.
			list.ammoIndicator.AddComponent<Text>();
			if (!withBuyButtons)
			{
				// This returns from the Build callback only.
				return;
			}
			foreach (Button buy in new[] { list.buttonBuyCash, list.buttonBuyPixelCoins })
			{
				BuyItem buyItem = buy.gameObject.AddComponent<BuyItem>();
				// Only the second button pays in pixel coins; the other pays cash.
				buyItem.payInPixelCoins = buy == list.buttonBuyPixelCoins;
				Wire(buyItem, buy.gameObject);
				buy.onClick.AddListener(buyItem.buyItem);
			}
		});
		return list;
	}

	// A menu button with the ButtonHandler that the scene's buttons call
	public static ButtonHandler BuildButton()
	{
		ButtonHandler button = null;
		// This needs the menu scene's LevelSelect object to be loaded.
		EngineHost.Build(() => button = Prefabs.UIChild(GameObject.Find("LevelSelect"), "OptionsButton").AddComponent<ButtonHandler>());
		return button;
	}

	// The options window with its labels
	public static ButtonsOptions BuildOptions()
	{
		ButtonsOptions options = null;
		EngineHost.Build(() => {
			GameObject window = Prefabs.UIChild(GameObject.Find("LevelSelect"), "Options");
			options = window.AddComponent<ButtonsOptions>();
			options.textSound = Prefabs.TextChild(window, "Sound");
			options.textMusic = Prefabs.TextChild(window, "Music");
			options.textPowersave = Prefabs.TextChild(window, "Powersave");
			options.textGooglePlay = Prefabs.TextChild(window, "GooglePlay");
		});
		return options;
	}
}
