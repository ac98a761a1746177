using UnityEngine;

public class LootItemRandomUpgrade: LootItem {

	ItemInfo typeOfUpgrade;

	int upgradeTries = 0;
	void Start() {
		setRandomUpgrade (MainUIHandler.instance .itemContainer .filterItemsByGroup (ItemContainer.GROUP_ALL_EXCEPT_CHARACTER, true));
	}

	/// <summary>
	/// The list must not be empty. There are up to 26 random draws; after that, a full scan keeps
	/// the last valid item, and if none is valid this loot object is destroyed.
	/// </summary>
	void setRandomUpgrade (GameObject [] list) {
		typeOfUpgrade = list [Random.Range (0, list.Length)].GetComponent<ItemInfo>();

		if (isInvalidUpgrade ( typeOfUpgrade )) {
			//if 25 tries still cant find a item we break and selct one of the valid upgrades
			if (upgradeTries >= 25) {
				//set the random upgrade to the last valid item we find
				foreach (GameObject item in list) {
					ItemInfo item_ = item.GetComponent<ItemInfo> ();
					if (!isInvalidUpgrade (item_)) {
						typeOfUpgrade = item_;
					}
				}

				//if we didnt find any valid upgrade, we dont give anything. (this item will be aborted)
				if (isInvalidUpgrade (typeOfUpgrade) ) {
					Destroy (gameObject);
				}
			} else {
				upgradeTries++;
				setRandomUpgrade (list);
			}
		}
	}

	bool isInvalidUpgrade(ItemInfo inf) {
		// These criteria are stricter than LootBoxItemUpgradeCheck's, because they also exclude
		// forceLevel1 items.
		return  inf.isMaxLevel() || (inf is ItemInfoAmmo) || inf.forceLevel1 || !inf.canBuyWithCash() || inf.isSpecialItem;
	}

	public override void onPickup ()
	{
		// A later upgrade pickup replaces any earlier one in the same run.
		WarehouseHandler.instance.typeOfUpgrade = typeOfUpgrade;
	}
}
