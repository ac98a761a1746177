/*
 * Raises each bullet's damage by the share of health the player is missing: at 25 of 100
 * hitpoints, damage becomes 1.75 times.
 */
using UnityEngine;

public class PickupBloodyBullets : PickupBaseBullet {
	
	public override void onActivatedBullet (SpriteAfterTickChanger sprite, Bullet bullet, GameObject obj)
	{
		float missingHealth = (1f - (PFGameHandler.instance.playerHP.hitpoints / PFGameHandler.instance.playerHP.maxHitpoints));
		bullet.damage += bullet.damage * missingHealth;
	}


}
