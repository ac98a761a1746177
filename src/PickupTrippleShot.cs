/*
 * Spawns two half-damage copies of each bullet, 0.4 scale-widths above and below it, with the same
 * velocity and bounces; the original keeps full damage. The static active flag, set on activation
 * and cleared on disable, makes both double shot pickups stand down.
 */
using UnityEngine;

public class PickupTrippleShot : PickupBaseBullet {

	public static bool active;

	public override void onActivated(){
		active = true;
	}
	
	public override void onActivatedBullet(SpriteAfterTickChanger sprite, Bullet dmgColl, GameObject obj){
		// Both offsets use localScale.x, so bigger bullets spread wider.
		GameObject dub = Instantiate(obj, obj.transform.position + new Vector3(0, obj.transform.localScale.x * 0.4f, 0), obj.transform.rotation);
		Bullet dubBullet = dub.GetComponent<Bullet>();
		dubBullet.setInitialVelocity(obj.GetComponent<Rigidbody2D>().velocity);
		dubBullet.timesToBounce = dmgColl.timesToBounce;
		dub.GetComponent<BulletEffectHandler>().flagged = true;
		
		
		
		dubBullet.damage = dmgColl.damage / 2f;
		
		
		dub = Instantiate(obj, obj.transform.position + new Vector3(0, -obj.transform.localScale.x * 0.4f, 0), obj.transform.rotation);
		dubBullet = dub.GetComponent<Bullet>();
		dubBullet.setInitialVelocity(obj.GetComponent<Rigidbody2D>().velocity);
		dubBullet.timesToBounce = dmgColl.timesToBounce;
		dubBullet.damage = dmgColl.damage / 2f;
		dub.GetComponent<BulletEffectHandler>().flagged = true;
	}
	
	public void OnDisable(){
		active = false;
	}
	
}
