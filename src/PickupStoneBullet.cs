/*
 * With chance percent, read as a 0..1 fraction, sets the bullet's rigidbody mass to 40 and swaps
 * its sprite if one is set.
 */
using UnityEngine;

public class PickupStoneBullet : PickupBaseBullet {

	public float percent;
	public Sprite newSprite;
	
	public override void onActivatedBullet (SpriteAfterTickChanger sprite, Bullet bullet, GameObject obj)
	{
		if(Random.Range(0f, 1f) < percent){

			bullet.GetComponent<Rigidbody2D>().mass = 40;

			if (newSprite && sprite)
				sprite.changeSprite(newSprite);
		}
	}
}
