/*
 * For each bullet, spawns a copy at the same spot turned 180 degrees about Y, with its horizontal
 * velocity reversed, so a second shot flies backwards.
 */
using UnityEngine;

public class PickupMagicMirror : PickupBaseBullet {
	
	public override void onActivatedBullet (SpriteAfterTickChanger sprite, Bullet dmgColl, GameObject obj)
	{
		Rigidbody2D rb2dd = obj.GetComponent<Rigidbody2D>();

		GameObject dubBullet = Instantiate(obj, obj.transform.position, Quaternion.Euler(new Vector3(obj.transform.eulerAngles.x, obj.transform.eulerAngles.y + 180.0f, obj.transform.eulerAngles.z)));
		dubBullet.GetComponent<Bullet>().setInitialVelocity(new Vector2(rb2dd.velocity.x * -1, rb2dd.velocity.y));
		
		dubBullet.GetComponent<BulletEffectHandler>().flagged = true;
	}
}
