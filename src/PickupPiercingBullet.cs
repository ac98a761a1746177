/*
 * Lets bullets pierce three more times and replaces the pierce layers with the Enemy layer alone.
 */
using UnityEngine;

public class PickupPiercingBullet : PickupBaseBullet {
	
	public override void onActivatedBullet (SpriteAfterTickChanger sprite, Bullet bullet, GameObject obj)
	{
		bullet.pierceLayers = 1 << LayerMask.NameToLayer("Enemy");
		bullet.timesToPierce+=3;
	}
}
