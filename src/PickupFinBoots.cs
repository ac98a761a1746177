/*
 * Sets the player's breath time to 10 seconds; isValid returning false keeps it from being rolled
 * at spawn points.
 */
using UnityEngine;

public class PickupFinBoots : PickupBase {

	public float speedMultiplier;

	public override bool isValid ()
	{
		return false;
	}

	public override void onActivated ()
	{
		PFGameHandler.instance.player.GetComponent<Hitpoints>().breathInSeconds = 10;
	}
}
