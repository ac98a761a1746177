/*
 * With a chance per bullet, spawns a second bullet half a scale-width above with half damage, the
 * same velocity and the same bounces. It does nothing while double or triple shot is active.
 */
using UnityEngine;

public class PickupDoublePercentageShot : PickupBaseBullet {

	[Range(0f, 1f)]
	public float chanceToSpawnSecondBullet;
	
	public override void onActivatedBullet(SpriteAfterTickChanger sprite, Bullet bullet, GameObject obj){
		if(!PickupTrippleShot.active && !PickupDoubleShot.active){
			// chanceToSpawnSecondBullet is a 0..1 fraction, not a percent.
			if(Random.Range(0f, 1f) > chanceToSpawnSecondBullet) return;

			GameObject dub = Instantiate(obj, obj.transform.position + new Vector3(0, obj.transform.localScale.x * 0.5f, 0), obj.transform.rotation);
			Bullet dubBullet = dub.GetComponent<Bullet>();

			dubBullet.damage = bullet.damage / 2f;
			dubBullet.setInitialVelocity(obj.GetComponent<Rigidbody2D>().velocity);
			dubBullet.timesToBounce = bullet.timesToBounce;

			dub.GetComponent<BulletEffectHandler>().flagged = true;
		}
	}
}
