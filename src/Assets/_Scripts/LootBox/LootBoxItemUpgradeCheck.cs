using UnityEngine;

public class LootBoxItemUpgradeCheck : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		GameObject[] items = MainUIHandler.instance.itemContainer.filterItemsByGroup (2, true);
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
