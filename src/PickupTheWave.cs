/*
 * Makes each bullet wave up and down while keeping its horizontal speed: every frame, until the
 * bullet is destroyed, its vertical velocity is set to 15·sin(35·t).
 */
using UnityEngine;
using System.Collections;

public class PickupTheWave : PickupBaseBullet {
	
	public override void onActivatedBullet(SpriteAfterTickChanger sprite, Bullet dmgColl, GameObject obj){
		StartCoroutine(wobbleEffect(obj));
	}

	IEnumerator wobbleEffect(GameObject obj){
		Rigidbody2D rb2d = obj.GetComponent<Rigidbody2D>();
		float time = 0;

		while(obj){
			time += Time.deltaTime;
			rb2d.velocity = new Vector2(rb2d.velocity.x, Mathf.Sin(time * 35) * 15);
			yield return null;
		}
	}
}
