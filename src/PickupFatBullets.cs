/*
 * Sets each bullet's rigidbody gravityScale to the configured value.
 */
using UnityEngine;

public class PickupFatBullets : PickupBaseBullet {

	public float gravityScale;
	
	public override void onActivatedBullet (SpriteAfterTickChanger sprite, Bullet bullet, GameObject obj)
	{
		obj.GetComponent<Rigidbody2D>().gravityScale = gravityScale;
	}
}
