/*
 * Drives the loadout and character menus through whole runs. Each test calls Game.Setup, builds
 * any extra prefabs, then calls Game.Boot. AddItems then appends those prefabs to the main UI's
 * item container before a menu window is built. Slot lists are opened through Press, and the
 * character window comes from CharacterWindow. Each test then checks what PFSaveData and SaveKeys
 * hold and what the labels and buttons show.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Issue 19: loadout lists, characters and their levels (meta.md J4, J6)
public class LoadoutTests
{
	[Fact]
	public void ChosenSecondaryIsSavedAndEquippedInTheNextLevel()
	{
		// Prefabs made between Setup and Boot, such as this revolver, reach the menus only once
		// AddItems puts them in the item container.
		Game.Setup();
		GameObject revolver = Weapon("Revolver", ItemInfo.CATEGORY.PISTOLS);
		Game.Boot();
		AddItems(revolver);
		// Saving a level of 1 is what makes the revolver owned. The second test skips this step,
		// and there applying the same button changes nothing.
		SaveKeys.saveItemLevel(revolver.GetComponent<Item>(), 1);
		SelectWeaponList list = MenuUI.WeaponList(false);

		// Id 1 opens the secondary-weapon slot, where a pistol-category item is listed.
		Press(1);
		WeaponButton(list, "Revolver").applySelectedWeapon();
		new GameObject("ButtonSave").AddComponent<ButtonHandler>().SaveLoadout();
		Game.SelectLevel();
		Game.StartLevel();
		// Two frames let the level spawn the player and equip the saved loadout before the asserts
		// read it.
		EngineHost.Step(2);

		// The saved identifier is the lowercase name that Weapon gives the item, so "Revolver" is
		// stored as "revolver".
		Assert.Equal("revolver", PFSaveData.instance.getValue<string>("loadoutSecondary"));
		Assert.Equal("revolver", PFGameHandler.instance.player.getSecondaryWeapon().identifier);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ListsHoldTheirCategoryAndOnlyOwnedItemsAreEquipped()
	{
		Game.Setup();
		GameObject revolver = Weapon("Revolver", ItemInfo.CATEGORY.PISTOLS);
		Game.Boot();
		AddItems(revolver);
		SelectWeaponList list = MenuUI.WeaponList(false);

		// Id 3 opens the perk slot. The list must show the perk prompt and hold only the "Damage"
		// entry, with no weapons.
		Press(3);
		Assert.Equal("Choose perk!", list.descriptionWhatToDo.text);
		Assert.Equal(new[] { "Damage" }, list.contentNormalWeapons.GetComponentsInChildren<ButtonSelectWeapon>().Select(b => b.linkedInfo.displayName));

		Press(1);
		WeaponButton(list, "Revolver").applySelectedWeapon();
		// The unowned revolver is still listed as one of two entries. Applying it leaves the
		// secondary on the default pistol and turns the weapon image black.
		Assert.Equal(2, list.contentNormalWeapons.childCount);
		Assert.Equal(Color.black, list.imgWeapon.color);
		Assert.Equal("pistolIdentifier", LoadoutInfos.instance.secondaryWeapon.identifier);
	}

	[Fact]
	public void CharacterLevelUpTakesItsPriceAndSavesTheLevel()
	{
		Game.Setup();
		PlayerLevels levels = Prefabs.Character.GetComponent<PlayerLevels>();
		// Start health is 3 with prices 50 then 100, and the player has 120 coins. The first click
		// pays 50 and raises health to 4, leaving 70. The second click would cost 100, more than
		// the 70 left, so nothing is spent and the button turns non-interactable.
		levels.startHealth = 3;
		levels.pricesHealth = new[] { 50, 100 };
		Game.Boot();
		AddItems(Prefabs.Character);
		SaveKeys.addPixelCoins(120);
		UILevelCharacter window = CharacterWindow();

		// OnPointerClick with a null event raises the button's onClick, which CharacterWindow
		// wired to levelUp(0).
		window.buttonBuyHealth.OnPointerClick(null);
		window.buttonBuyHealth.OnPointerClick(null);

		Assert.Equal(70, SaveKeys.getPixelCoins());
		Assert.Equal(4, PFSaveData.instance.getValue<int>("plHealth_0"));
		Assert.Equal("4", window.txtHitpoints.text);
		Assert.False(window.buttonBuyHealth.interactable);
	}

	[Fact]
	public void LockedCharacterIsShownButNotSavedNorUpgraded()
	{
		Game.Setup();
		GameObject ghost = EngineHost.Prefab("Ghost");
		ghost.AddComponent<SpriteRenderer>().sprite = new Sprite();
		UIItemCharacter info = ghost.AddComponent<UIItemCharacter>();
		info.characterID = 1;
		info.category = ItemInfo.CATEGORY.CHARACTER;
		info.linkedCharacter = ghost;
		ghost.AddComponent<PlayerLevels>().pricesHealth = new[] { 10 };
		UnlockRequirement unlock = ghost.AddComponent<UnlockRequirement>();
		// The unlock is read from the save value "ghostUnlocked", so saving true there later
		// unlocks the ghost without any purchase.
		unlock.isSaveDataString = true;
		unlock.saveDataString = "ghostUnlocked";
		Game.Boot();
		AddItems(Prefabs.Character, ghost);
		SaveKeys.addPixelCoins(100);
		UILevelCharacter window = CharacterWindow();
		SelectCharacterList list = window.GetComponentInChildren<SelectCharacterList>();

		// Child 1 of the list is the ghost's button, after the default character's button.
		list.transform.GetChild(1).GetComponent<ButtonSelectCharacter>().applySelectedCharacter();
		Assert.Equal("Locked", list.characterName.text);
		Assert.False(list.selectCharacter.interactable);
		Assert.False(window.buttonBuyHealth.interactable);
		Assert.Equal(0, SaveKeys.getCurrentCharacterID());

		// Selecting again after the save value changes shows that the lock is checked at each
		// selection.
		PFSaveData.instance.saveValue("ghostUnlocked", true);
		list.transform.GetChild(1).GetComponent<ButtonSelectCharacter>().applySelectedCharacter();
		Assert.Equal(1, SaveKeys.getCurrentCharacterID());
		Assert.Same(ghost, PFGameHandler.instance.currentSelectedCharacter);
	}

	static void AddItems(params GameObject[] items)
	{
		ItemContainer container = MainUIHandler.instance.itemContainer;
		// Concat keeps the container's current items and appends the new ones in the given order.
		container.items = container.items.Concat(items).ToArray();
	}

	// the loadout slot buttons (ButtonEvent ids 0-3) fill the list one frame later
	static void Press(int id)
	{
		// The list fills a frame after the id is sent, so one step would not be enough.
		ButtonEvent.sendID(id);
		EngineHost.Step(2);
	}

	static ButtonSelectWeapon WeaponButton(SelectWeaponList list, string name)
	{
		// First throws when no button carries that display name, so a missing item fails the test
		// at this call.
		return list.GetComponentsInChildren<ButtonSelectWeapon>().First(b => b.linkedInfo.displayName == name);
	}

	static GameObject Weapon(string name, ItemInfo.CATEGORY category)
	{
		// Builds a bullet weapon with infinite ammo, a 0.2 s cooldown and 1 damage. It fires the
		// shared bullet prefab from its own transform.
		GameObject go = EngineHost.Prefab(name);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite();
		go.AddComponent<AudioSource>();
		WeaponInfiniteAmmo weapon = go.AddComponent<WeaponInfiniteAmmo>();
		weapon.identifier = name.ToLower();
		weapon.cooldown = 0.2f;
		weapon.baseDamage = 1f;
		weapon.muzzle = go.transform;
		weapon.bulletToShoot = Prefabs.Bullet;
		weapon.equipSound = new AudioClip();
		// displayName is what WeaponButton searches for, and category decides which slot list
		// shows the item.
		ItemInfoSingle info = go.AddComponent<ItemInfoSingle>();
		info.displayName = name;
		info.category = category;
		info.linkedItem = weapon;
		return go;
	}

	// The character window (UILevelCharacter) with the character list as its child, opened
	static UILevelCharacter CharacterWindow()
	{
		GameObject button = EngineHost.Prefab("CharacterButton");
		button.AddComponent<RectTransform>();
		button.AddComponent<ButtonSelectCharacter>();
		Prefabs.ImageChild(button, "Image");
		UILevelCharacter window = null;
		EngineHost.Build(() =>
		{
			GameObject go = Prefabs.UIChild(new GameObject("Canvas"), "CharacterWindow");
			window = go.AddComponent<UILevelCharacter>();
			MenuUI.Wire(window, go);
			window.buttonBuyHealth.onClick.AddListener(() => window.levelUp(0));
			GameObject listObject = Prefabs.UIChild(go, "List");
			// The list stays inactive while its fields are set, so it does not start with an empty
			// button prefab or unwired fields.
			listObject.SetActive(false);
			SelectCharacterList list = listObject.AddComponent<SelectCharacterList>();
			list.buttonPrefab = button;
			MenuUI.Wire(list, go);
		});
		// Activating the list after Build lets it start with every field set and fill its
		// character buttons.
		window.transform.Find("List").gameObject.SetActive(true);
		return window;
	}

}
