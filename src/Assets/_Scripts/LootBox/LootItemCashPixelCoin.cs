/*
 * Pickup worth one pixel coin, or a random cash amount fixed at Start, credited to the warehouse
 * when collected.
 */
using UnityEngine;

public class LootItemCashPixelCoin : LootItem {

	public bool isPixelCoin;

	int value;

	void Start() {
		value = getRandValue ();
	}


	public override void onPickup() {
		if (isPixelCoin) {
			WarehouseHandler.instance.increasePixelCoins (value);
		} else {
			WarehouseHandler.instance.increaseCash (value);
		}
	}

	int getRandValue() {
		// The square root of 100 to 999 gives cash from 10 to 31.
		int randValue = (int)Mathf.Sqrt(Random.Range (100, 1000));
		if (isPixelCoin)
			return 1;
			
		return randValue;
	}
		
}
