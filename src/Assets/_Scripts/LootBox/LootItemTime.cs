/*
 * Pickup that extends the warehouse countdown by five seconds.
 */
using UnityEngine;

public class LootItemTime : LootItem {


	public override void onPickup() {
		WarehouseHandler.instance.timeLeft += 5;
			
	}
}
