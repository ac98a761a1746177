/*
 * Pickup that logs an analytics event and adds one chest to the save.
 */
using UnityEngine;

public class LootItemChest : LootItem {

	public override void onPickup ()
	{
		PluginAnalytics.WarehouseChestLooted ();
		SaveKeys.addChest (1);
	}
}
