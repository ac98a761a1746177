/*
 * Builds the button lists for one loadout slot and shows the shop and loadout details for the
 * chosen item. While enabled it listens to ButtonEvent. IDs 0 to 3 pick primary, secondary, item
 * or perk, take the matching items from MainUIHandler's ItemContainer, rebuild the buttons in
 * three sections, and one frame later select the button for the saved loadout entry. ID 10, which
 * BuyItem sends after a purchase, redraws the shop panel for BuyItem.itemToBuy. applyShopValues
 * sets that static itemToBuy, and applyLoadoutValues writes the choice into LoadoutInfos.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectWeaponList : MonoBehaviour
{
	[Header("Prefabs")]
	public GameObject buttonPrefab;

	public GameObject starPrefab;

	[Header("References")]
	public Text textWeaponName;

	public Text textWeaponDesc;

	public Image imgWeapon;

	public GameObject starsShop;

	public Button buttonBuyCash;

	public Text buttonBuyCashText;

	public Button buttonBuyPixelCoins;

	public Text buttonBuyPixelCoinsText;

	public Button buttonConfirm;

	public Text descriptionWhatToDo;

	public GameObject ammoIndicator;

	public WeaponStats weaponStats;

	public RectTransform scrollbarWeapons;

	/// <summary>
	/// Item prefabs for the current slot. buttonPress fills it, and initButtons and
	/// getSavedItemIndex read it.
	/// </summary>
	private GameObject[] itemList;

	/// <summary>
	/// When set, buttonPress with ID 10 refreshes weaponStats from it.
	/// </summary>
	[HideInInspector]
	public ItemInfo lastInfo;

	/// <summary>
	/// Last item that passed isEquipable in applyLoadoutValues. It goes into the loadout whenever
	/// the browsed item cannot be equipped, and it stays null until some equipable item has been
	/// shown.
	/// </summary>
	private Item lastUnlockedSelectedObject;

	public Transform contentNormalWeapons;

	public Text txtNormalWeapons;

	public Transform contentAmmoWeapons;

	public Text txtAmmoWeapons;

	public Transform contentSpecialWeapons;

	public Text txtSpecialWeapons;

	private float lastScrollPos = 1f;

	private void OnEnable()
	{
		ButtonEvent.OnButtonPressed += handleButtonPress;
	}

	/// <summary>
	/// Unsubscribing stops presses from reaching this list while it is hidden. Clearing the
	/// sections means the next selection starts from empty containers.
	/// </summary>
	private void OnDisable()
	{
		ButtonEvent.OnButtonPressed -= handleButtonPress;
		destroyAllChildren(contentNormalWeapons);
		destroyAllChildren(contentAmmoWeapons);
		destroyAllChildren(contentSpecialWeapons);
	}

	public void handleButtonPress(int buttonID)
	{
		StartCoroutine(buttonPress(buttonID));
	}

	/// <summary>
	/// Runs as a coroutine so it can wait one frame between rebuilding the buttons and selecting
	/// one.
	/// </summary>
	private IEnumerator buttonPress(int buttonID)
	{
		ItemContainer cont = MainUIHandler.instance.itemContainer;
		switch (buttonID)
		{
		case 0:
			itemList = cont.filterItemsByGroup(ItemContainer.GROUP_PRIMARY, false);
			descriptionWhatToDo.text = "Choose primary weapon!";
			txtNormalWeapons.text = "Default Weapons";
			txtAmmoWeapons.text = "Ammo Weapons";
			txtSpecialWeapons.text = "Special Weapons";
			break;
		case 1:
			itemList = cont.filterItemsByGroup(ItemContainer.GROUP_SECONDARY, false);
			descriptionWhatToDo.text = "Choose secondary weapon!";
			txtNormalWeapons.text = "Default Weapons";
			txtAmmoWeapons.text = "Ammo Weapons";
			txtSpecialWeapons.text = "Special Weapons";
			break;
		case 2:
			itemList = cont.filterItemsByCategory(ItemInfo.CATEGORY.ITEM, false);
			descriptionWhatToDo.text = "Choose item!";
			txtNormalWeapons.text = "Default Items";
			txtAmmoWeapons.text = "One-Use Items";
			txtSpecialWeapons.text = "Special Items";
			break;
		case 3:
			// The perk case leaves the ammo heading text unchanged; initButtons hides that heading
			// when its section has no buttons.
			itemList = cont.filterItemsByCategory(ItemInfo.CATEGORY.PERK, false);
			descriptionWhatToDo.text = "Choose perk!";
			txtNormalWeapons.text = "Default Perks";
			txtSpecialWeapons.text = "Special Perks";
			break;
		}
		// Runs for every ID, including 10, and rebuilds from whatever itemList was set last.
		initButtons();
		// Destroy takes effect at the end of the frame, so waiting one frame keeps the loop below
		// from finding the old buttons.
		yield return null;
		if (buttonID >= 0 && buttonID <= 3)
		{
			lastScrollPos = 1f;
			scrollbarWeapons.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
			// getSavedItemIndex falls back to 0, so when the saved loadout entry is not in the
			// list, the first item's name is used.
			string displayName = itemList[getSavedItemIndex(buttonID)].GetComponent<ItemInfo>().displayName;
			for (int i = 0; i < 3; i++)
			{
				// i = 0 selects the normal section, 1 the ammo section and 2 the special section.
				// Matching is by displayName, so every button with that name is selected.
				Transform transformMain = ((i != 0) ? ((i == 1) ? contentAmmoWeapons : contentSpecialWeapons) : contentNormalWeapons);
				
				foreach (Transform tra in transformMain)
				{
					ButtonSelectWeapon linfo = tra.GetComponent<ButtonSelectWeapon>();
					if (linfo.linkedInfo.displayName == displayName)
					{
						linfo.applySelectedWeapon();
					}
				}
			}
		}
		if (buttonID == 10)
		{
			applyShopValues(BuyItem.itemToBuy);
			ItemModifications itemMods = BuyItem.itemToBuy.GetComponent<ItemModifications>();
			// A modification is passed only when the item has ItemModifications; otherwise
			// applyLoadoutValues shows the plain display name.
			applyLoadoutValues(BuyItem.itemToBuy, (!(itemMods != null)) ? null : itemMods.loadCurrentModification());
			if ((bool)lastInfo)
			{
				weaponStats.setWeaponStats(lastInfo);
			}
		}
	}

	/// <summary>
	/// Returns the index of the first item equal to the LoadoutInfos entry for the slot, or 0 when
	/// none matches or the ID is not 0 to 3.
	/// </summary>
	private int getSavedItemIndex(int buttonID)
	{
		for (int i = 0; i < itemList.Length; i++)
		{
			Item item = itemList[i].GetComponent<ItemInfo>().linkedItem;
			switch (buttonID)
			{
			case 0:
				if (item.Equals(LoadoutInfos.instance.primaryWeapon))
				{
					return i;
				}
				break;
			case 1:
				if (item.Equals(LoadoutInfos.instance.secondaryWeapon))
				{
					return i;
				}
				break;
			case 2:
				if (item.Equals(LoadoutInfos.instance.item))
				{
					return i;
				}
				break;
			case 3:
				if (item.Equals(LoadoutInfos.instance.perk))
				{
					return i;
				}
				break;
			}
		}
		return 0;
	}

	private void initButtons()
	{
		destroyAllChildren(contentNormalWeapons);
		destroyAllChildren(contentAmmoWeapons);
		destroyAllChildren(contentSpecialWeapons);
		foreach (GameObject input in itemList)
		{
			// getContainerForItem decides the section for each button.
			GameObject button = UnityEngine.Object.Instantiate(buttonPrefab, getContainerForItem(input.GetComponent<ItemInfo>()));
			button.transform.localScale = Vector3.one;
			ItemInfo info = input.GetComponent<ItemInfo>();
			Sprite sprite = input.GetComponent<SpriteRenderer>().sprite;
			ItemModifications itemMods = input.GetComponent<ItemModifications>();
			// A modified item shows the sprite of its current modification instead of the prefab's
			// sprite.
			if ((bool)itemMods)
			{
				sprite = itemMods.loadCurrentModification().sprite;
			}
			button.GetComponent<ButtonSelectWeapon>().applyButtonValues(sprite, info);
		}
		// Each section and its heading are shown only while the section has children.
		contentNormalWeapons.gameObject.SetActive(contentNormalWeapons.childCount > 0);
		txtNormalWeapons.gameObject.SetActive(contentNormalWeapons.gameObject.activeSelf);
		contentAmmoWeapons.gameObject.SetActive(contentAmmoWeapons.childCount > 0);
		txtAmmoWeapons.gameObject.SetActive(contentAmmoWeapons.gameObject.activeSelf);
		contentSpecialWeapons.gameObject.SetActive(contentSpecialWeapons.childCount > 0);
		txtSpecialWeapons.gameObject.SetActive(contentSpecialWeapons.gameObject.activeSelf);
		StartCoroutine(preventFromScrolling());
	}

	/// <summary>
	/// One frame after the rebuild, writes the current scroll position back and calls StopMovement,
	/// so the ScrollRect keeps its place and any leftover scroll velocity is dropped.
	/// </summary>
	private IEnumerator preventFromScrolling()
	{
		yield return null;
		ScrollRect rect = scrollbarWeapons.parent.GetComponent<ScrollRect>();
		lastScrollPos = rect.verticalNormalizedPosition;
		rect.verticalNormalizedPosition = lastScrollPos;
		rect.StopMovement();
	}

	/// <summary>
	/// The special flag is checked first, so a special ammo item goes to the special section.
	/// </summary>
	private Transform getContainerForItem(ItemInfo info)
	{
		if (info.isSpecialItem)
		{
			return contentSpecialWeapons;
		}
		if (info is ItemInfoAmmo)
		{
			return contentAmmoWeapons;
		}
		return contentNormalWeapons;
	}

	/// <summary>
	/// Replaces the stars with amount new ones and lights the first lvl of them: amount 5 and lvl 2
	/// gives two lit stars and three unlit ones. Passing false to SetParent keeps the prefab's
	/// local layout values.
	/// </summary>
	private void setupStars(int amount, int lvl)
	{
		foreach (Transform item in starsShop.transform)
		{
			UnityEngine.Object.Destroy(item.gameObject);
		}
		for (int i = 0; i < amount; i++)
		{
			GameObject star = UnityEngine.Object.Instantiate(starPrefab);
			star.transform.SetParent(starsShop.transform, false);
			star.GetComponent<ShopStar>().setStar(lvl > i);
		}
	}

	/// <summary>
	/// Sets BuyItem.itemToBuy first because BuyItem.getMaxLevel and BuyItem.canBuyWith below read
	/// that static. A buy button is shown only if the item is unlocked and the currency is offered.
	/// It is clickable only if more can be bought and the price is between 0 and the balance.
	/// Example: level 2 of 5 costing 300 with 200 cash shows "Upgrade: 300" in dark green on a
	/// button that cannot be clicked.
	/// </summary>
	public void applyShopValues(ItemInfo info)
	{
		BuyItem.itemToBuy = info;
		ammoIndicator.SetActive(info is ItemInfoAmmo);
		starsShop.SetActive(!(info is ItemInfoAmmo));
		int level = info.getLevel();
		int priceCash = info.getItemPrice(false);
		int pricePixelCoins = info.getItemPrice(true);
		int maxLevel = info.getMaxLevel();
		int currentAmmo = 0;
		int maxAmmo = 0;
		if (info is ItemInfoAmmo)
		{
			maxAmmo = ((ItemInfoAmmo)info).maxAmmo;
			currentAmmo = ((ItemInfoAmmo)info).getCurrentAmmo();
		}
		bool showCash = true;
		bool showPixelCoins = true;
		// Ammo items can be bought while below maxAmmo; other items can be bought while below the
		// maximum level.
		bool canBuyMore = ((!(info is ItemInfoAmmo)) ? (level < BuyItem.getMaxLevel()) : (currentAmmo < maxAmmo));
		buttonBuyCash.interactable = canBuyMore && priceCash <= SaveKeys.getCash() && priceCash >= 0;
		buttonBuyPixelCoins.interactable = canBuyMore && pricePixelCoins <= SaveKeys.getPixelCoins() && pricePixelCoins >= 0;
		ItemInfoAmmo itemInfoAmmo = ((!(info is ItemInfoAmmo)) ? null : ((ItemInfoAmmo)info));
		if ((bool)itemInfoAmmo)
		{
			showCash &= itemInfoAmmo.priceCashPerBullet > 0;
			showPixelCoins &= itemInfoAmmo.pricePixelCoinsPerBullet > 0f;
		}
		else
		{
			showCash = BuyItem.canBuyWith(false) && level < maxLevel;
			showPixelCoins = BuyItem.canBuyWith(true) && level < maxLevel;
		}
		showCash &= info.isUnlocked();
		showPixelCoins &= info.isUnlocked();
		buttonBuyCash.gameObject.SetActive(showCash);
		buttonBuyPixelCoins.gameObject.SetActive(showPixelCoins);
		// Ammo items read "Refill" plus the bullets per buy; other items read "Buy" at level 0 and
		// "Upgrade" above it. "Locked" replaces both.
		string text = ((!(info is ItemInfoAmmo)) ? ((level <= 0) ? "Buy" : "Upgrade") : ("Refill " + ((ItemInfoAmmo)info).amountOfBulletsPerBuy));
		text = ((!info.isUnlocked()) ? "Locked" : text);
		// A clickable button gets the price in colored rich text with a currency sign; one that
		// cannot be clicked shows the bare price.
		buttonBuyCashText.text = text + ((!buttonBuyCash.interactable) ? (": " + priceCash) : (":<color=#00ff00ff> " + priceCash + "$</color>"));
		buttonBuyPixelCoinsText.text = text + ((!buttonBuyPixelCoins.interactable) ? (": " + pricePixelCoins) : (":<color=#ffff00ff> " + pricePixelCoins + "#</color>"));
		buttonBuyCashText.color = ((!buttonBuyCash.interactable) ? new Color(0f, 0.2f, 0f, 1f) : Color.white);
		buttonBuyPixelCoinsText.color = ((!buttonBuyPixelCoins.interactable) ? new Color(0.49411765f, 0.4745098f, 0.047058824f, 1f) : Color.white);
		if (info.isUnlocked())
		{
			if (info is ItemInfoAmmo)
			{
				setupAmmo(maxAmmo, currentAmmo, info);
			}
			else
			{
				setupStars(maxLevel, level);
			}
		}
		else
		{
			ammoIndicator.SetActive(false);
			setupStars(0, 0);
		}
		RectTransform descPanel = textWeaponDesc.transform.parent.GetComponent<RectTransform>();
		// With both buy buttons hidden, the description panel moves down and grows taller to fill
		// the empty space.
		if (!buttonBuyCash.gameObject.activeSelf && !buttonBuyPixelCoins.gameObject.activeSelf)
		{
			descPanel.anchoredPosition = new Vector2(-58.95f, -141.08f);
			descPanel.sizeDelta = new Vector2(194.9f, 103.05f);
		}
		else
		{
			descPanel.anchoredPosition = new Vector2(-58.95f, -109.7f);
			descPanel.sizeDelta = new Vector2(194.9f, 40.3f);
		}
	}

	private void setupAmmo(int maxAmmo, int currentAmmo, ItemInfo info)
	{
		ammoIndicator.SetActive(true);
		ammoIndicator.GetComponent<Text>().text = ((!info.isUnlocked()) ? string.Empty : ("Ammo " + currentAmmo + "/" + maxAmmo));
	}

	/// <summary>
	/// Compares the linked item's identifier with "noneIdentifier"; isEquipable treats such an item
	/// as level 1.
	/// </summary>
	private bool isNoneIdentifierItem(ItemInfo info)
	{
		return info.linkedItem.identifier.Equals("noneIdentifier");
	}

	/// <summary>
	/// Returns rich-text color names for the item name; an unlisted rarity shows white.
	/// </summary>
	private string getRarityColor(ItemContainer.Rarity rarity)
	{
		switch (rarity)
		{
		case ItemContainer.Rarity.COMMON:
			return "white";
		case ItemContainer.Rarity.UNCOMMON:
			return "cyan";
		case ItemContainer.Rarity.RARE:
			return "yellow";
		case ItemContainer.Rarity.EPIC:
			return "magenta";
		default:
			return "white";
		}
	}

	/// <summary>
	/// Shows the item's name and image tint, then stores the item in the LoadoutInfos slot for its
	/// category: HEAVY and RIFLES go to primary, PISTOLS to secondary, ITEM to item and PERK to
	/// perk. An item that cannot be equipped is replaced by lastUnlockedSelectedObject.
	/// </summary>
	public void applyLoadoutValues(ItemInfo currentItem, ItemContainer.Modification mod)
	{
		bool equipable = isEquipable(currentItem);
		if (mod != null)
		{
			textWeaponName.text = ((!currentItem.isUnlocked()) ? "<color=red>Locked</color>" : ("<color=" + getRarityColor(mod.rarity) + ">" + mod.Name + "</color>"));
		}
		else
		{
			textWeaponName.text = ((!currentItem.isUnlocked()) ? "<color=red>Locked</color>" : ((!currentItem.isSpecialItem) ? currentItem.displayName : ("<color=#A7FF00FF>" + currentItem.displayName + "</color>")));
		}
		// The image is drawn black while the item is locked or still at level 0.
		imgWeapon.color = ((currentItem.getLevel() > 0 && currentItem.isUnlocked()) ? Color.white : Color.black);
		if (equipable)
		{
			lastUnlockedSelectedObject = currentItem.linkedItem;
		}
		if (currentItem.category == ItemInfo.CATEGORY.HEAVY || currentItem.category == ItemInfo.CATEGORY.RIFLES)
		{
			LoadoutInfos.instance.primaryWeapon = (Weapon)(equipable ? currentItem.linkedItem : lastUnlockedSelectedObject);
		}
		if (currentItem.category == ItemInfo.CATEGORY.PISTOLS)
		{
			LoadoutInfos.instance.secondaryWeapon = (Weapon)(equipable ? currentItem.linkedItem : lastUnlockedSelectedObject);
		}
		if (currentItem.category == ItemInfo.CATEGORY.ITEM)
		{
			LoadoutInfos.instance.item = (equipable ? currentItem.linkedItem : lastUnlockedSelectedObject);
		}
		if (currentItem.category == ItemInfo.CATEGORY.PERK)
		{
			// A perk with no linked item clears the perk slot.
			if (currentItem.linkedItem == null)
			{
				LoadoutInfos.instance.perk = null;
			}
			else
			{
				LoadoutInfos.instance.perk = (equipable ? ((ItemPerk)currentItem.linkedItem) : ((ItemPerk)lastUnlockedSelectedObject));
			}
		}
	}

	/// <summary>
	/// Collects the children into a list before destroying any, so the transform enumeration is
	/// finished before any Destroy call. The objects disappear at the end of the frame.
	/// </summary>
	private void destroyAllChildren(Transform t)
	{
		List<GameObject> list = new List<GameObject>();
		foreach (Transform item in t)
		{
			list.Add(item.gameObject);
		}
		list.ForEach(delegate(GameObject child)
		{
			UnityEngine.Object.Destroy(child);
		});
	}

	/// <summary>
	/// An item can be equipped only if it is unlocked and its level is above 0; the
	/// "noneIdentifier" item counts as level 1.
	/// </summary>
	private bool isEquipable(ItemInfo currentItem)
	{
		int level = currentItem.getLevel();
		if (isNoneIdentifierItem(currentItem))
		{
			level = 1;
		}
		return currentItem.isUnlocked() && level > 0;
	}
}
