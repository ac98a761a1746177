/*
 * Reports a chest pickup to analytics and saves one more chest; isValid lets it always be rolled.
 */
using UnityEngine;

public class PickupChest : PickupBase {

	public override bool isValid ()
	{
		return true;
	}

	public override void onActivated ()
	{
		PluginAnalytics.ChestPickup();

		SaveKeys.addChest(1);
	}

}
