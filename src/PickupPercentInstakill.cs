/*
 * With a percent chance per bullet, sets its damage to 1000000 and swaps its sprite if both exist.
 */
using UnityEngine;

public class PickupPercentInstakill : PickupBaseBullet {
	
	public Sprite newSprite;
	public float percent;
	
	public override void onActivatedBullet (SpriteAfterTickChanger sprite, Bullet bullet, GameObject obj)
	{
		if (Random.value > 1.0f-(percent/100)){
			if (newSprite && sprite)
				sprite.changeSprite(newSprite);
			bullet.damage = 1000000;
		}
	}
}
