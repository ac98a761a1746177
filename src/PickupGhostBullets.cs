/*
 * Lets each bullet pierce up to 100 times, including static collision, with no bounces, and swaps
 * its sprite if one is set.
 */
using UnityEngine;

public class PickupGhostBullets : PickupBaseBullet {
	
	public Sprite newSprite;
	
	public override void onActivatedBullet (SpriteAfterTickChanger sprite, Bullet bullet, GameObject obj)
	{
		if (newSprite && sprite)
			sprite.changeSprite(newSprite);
		bullet.timesToPierce = 100;
		bullet.timesToBounce = 0;
		bullet.pierceLayers = LayerMask.GetMask("StaticCollision");
	}
}
