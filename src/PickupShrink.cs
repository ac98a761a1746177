/*
 * Multiplies the player's scale on all three axes by factor; 0.5 halves the player.
 */
using UnityEngine;

public class PickupShrink : PickupBase {

	public float factor;

	public override void onActivated ()
	{
		Vector3 scale = PFGameHandler.instance.player.transform.localScale;
		scale.x *= factor;
		scale.y *= factor;
		scale.z *= factor;
		PFGameHandler.instance.player.transform.localScale = scale;
	}
}
