/*
 * When the object is destroyed, and the application is not quitting, spawns each configured object
 * at its offset from this position. Each spawned sprite is mirrored if this object started out
 * moving left.
 */
using System;
using UnityEngine;

public class SpawnOnDestroyBullet : SpawnOnDestroy
{
	#region variables
	private bool left;
	#endregion

	private void Start()
	{
		// The direction is read only once, at Start, so later bounces do not change how spawned
		// effects are flipped.
		left = (this.GetComponent<Rigidbody2D>().velocity.x < 0);
	}
	private void OnDestroy()
	{
		if (!isApplicationQuitting)
		{
			foreach (SpawnOnDestroy.SpawnInfo spawnInfo in this.spawnInfos)
			{
				GameObject fx = UnityEngine.Object.Instantiate(spawnInfo.objToSpawn);
				fx.transform.position = spawnInfo.relativeObjPos + new Vector2(base.transform.position.x, base.transform.position.y);
				fx.GetComponent<SpriteRenderer>().flipX = left;
			}
		}
	}
}
