/*
 * Sets the player's barbed wire immunity flag; nothing here clears it again.
 */
using UnityEngine;

public class PickupBarbedWireImmune : PickupBase {

	public override void onActivated ()
	{
		PFGameHandler.instance.playerHP.barbedWireImmune = true;
	}

}
