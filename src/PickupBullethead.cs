/*
 * With a percent chance per bullet, spawns a copy at the same spot, turned 90 degrees, that flies
 * straight up at the original's horizontal speed.
 */
using UnityEngine;

public class PickupBullethead : PickupBaseBullet {
	
	public float percent;
	
	public override void onActivatedBullet (SpriteAfterTickChanger sprite, Bullet bullet, GameObject obj)
	{
		// Passes about percent% of the time: with percent 30, the roll must exceed 0.7.
		if (Random.value > 1f-(percent/100)){

			GameObject dub = Instantiate(bullet.gameObject, bullet.transform.position, Quaternion.Euler(new Vector3(0,0,90)));
			dub.GetComponent<Rigidbody2D>().velocity = new Vector2(0, Mathf.Abs(bullet.GetComponent<Rigidbody2D>().velocity.x));
			dub.GetComponent<BulletEffectHandler>().flagged = true;
		}
	}
}
