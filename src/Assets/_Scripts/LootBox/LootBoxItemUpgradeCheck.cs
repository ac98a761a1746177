/*
 * Destroys its object at start when no non-character item remains that is below max level, buyable
 * with cash, not ammo and not special.
 */
using UnityEngine;

public class LootBoxItemUpgradeCheck : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		GameObject[] items = MainUIHandler.instance.itemContainer.filterItemsByGroup (ItemContainer.GROUP_ALL_EXCEPT_CHARACTER, true);
		bool allMaxed = true;

		foreach (GameObject item in items) {
			ItemInfo inf = item.GetComponent<ItemInfo> ();
			if (!inf.isMaxLevel () && inf.canBuyWithCash() && !(inf is ItemInfoAmmo) && !inf.isSpecialItem) {
				allMaxed = false;
				break;
			}
		}

		if (allMaxed)
			Destroy (gameObject);
	}
}
