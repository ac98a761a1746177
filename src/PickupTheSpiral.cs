/*
 * Turns each bullet into a piercing shot with five times the range that circles the player on a
 * widening spiral until it is destroyed.
 */
using UnityEngine;
using System.Collections;

public class PickupTheSpiral : PickupBaseBullet {

	public Sprite newSprite;
	public override void onActivatedBullet (SpriteAfterTickChanger sprite, Bullet bullet, GameObject obj)
	{

		if (newSprite && sprite)
			sprite.changeSprite(newSprite);

		bullet.timesToPierce = 100;
		bullet.timesToBounce = 0;
		bullet.pierceLayers = LayerMask.GetMask("StaticCollision");

		bullet.maxDistance *= 5;

		StartCoroutine(doSpiral(bullet.transform));

	}

	IEnumerator doSpiral(Transform t){

		float px = 0, py = 0;
		float rad = 0.6f;
		float time = 0;

		while(t!=null){
			// The angle advances 25 radians per second, and the radius grows 4 units per second
			// from 0.6.
			px = Mathf.Cos(time * 25) * rad;
			py = Mathf.Sin(time * 25) * rad;

			rad += Time.deltaTime * 4f;

			time += Time.deltaTime;

			// Without a player the bullet stops being moved, but the loop still runs.
			if (PFGameHandler.instance.player)
				t.position = PFGameHandler.instance.player.transform.position + new Vector3(px, py, 0);

			yield return null;
		}

	}
}
