/*
 * With a percent chance per bullet, multiplies its damage by damageMultiplier (default 2) and
 * swaps its sprite if both sprites exist.
 */
using UnityEngine;

public class PickupDoubleDamagePercent : PickupBaseBullet {
	
	public Sprite newSprite;

	public float percent;
	public float damageMultiplier = 2;
	
	public override void onActivatedBullet (SpriteAfterTickChanger sprite, Bullet bullet, GameObject obj)
	{
		if (Random.value > 1f-(percent/100)){
			if (newSprite && sprite)
				sprite.changeSprite(newSprite);
			bullet.damage *= damageMultiplier;
		}
	}
}
