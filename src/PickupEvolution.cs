/*
 * Starts a coroutine per bullet that moves its damage from startMultiplier to endMultiplier times
 * its base as it travels. It refreshes every intervall seconds until the bullet is destroyed.
 */
using UnityEngine;
using System.Collections;

public class PickupEvolution : PickupBaseBullet {

	public float startMultiplier;
	public float endMultiplier;

	public float intervall;
	
	public override void onActivatedBullet(SpriteAfterTickChanger sprite, Bullet bullet, GameObject obj){
		StartCoroutine(DamageIncrease(obj, bullet));
	}

	IEnumerator DamageIncrease(GameObject obj, Bullet bullet){
		float baseDamage = bullet.damage;
		bullet.damage *= startMultiplier;
		while(obj){
			
			// With base 10, multipliers 0.5 and 2, and half of maxDistance travelled, damage is
			// Lerp(5, 20, 0.5) = 12.5.
			bullet.damage = Mathf.Lerp(baseDamage * startMultiplier, baseDamage * endMultiplier, bullet.distanceTravelled / bullet.maxDistance);
			
			bullet.updateScaleFactor();
			
			yield return new WaitForSeconds(intervall);
		}
	}
}
