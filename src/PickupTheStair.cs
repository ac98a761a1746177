/*
 * Raises bullets by 0.5, 1 and 0 units in turn, because the counter goes 1, 2, 0 starting from 0.
 */
using UnityEngine;

public class PickupTheStair : PickupBaseBullet {

	int numBullet;

	public override void onActivatedBullet (SpriteAfterTickChanger sprite, Bullet bullet, GameObject obj)
	{
		

		numBullet = (numBullet+1) % 3;

		bullet.transform.position += new Vector3(0, numBullet *0.5f);
	}
}
