/*
 * Flips the player upside down by setting its scale to (1, -1, 1) and lifts it one unit.
 */
using UnityEngine;

public class PickupTheGlitch : PickupBase {
	
	public override void onActivated ()
	{
		PFGameHandler.instance.player.transform.localScale = new Vector3(1,-1,1);
		PFGameHandler.instance.player.transform.position += new Vector3(0,1,0);
	}
}
