/*
 * Multiplies each bullet's current velocity by speedFactor; the default of 1 leaves it unchanged.
 */
using UnityEngine;

public class PickupBulletSpeed : PickupBaseBullet {

	public float speedFactor = 1;

	public override void onActivatedBullet (SpriteAfterTickChanger sprite, Bullet bullet, GameObject obj)
	{
		bullet.GetComponent<Rigidbody2D>().velocity *= speedFactor;
	}
}
