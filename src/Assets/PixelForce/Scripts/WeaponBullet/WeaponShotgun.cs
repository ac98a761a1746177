/*
 * Fires three pellets per shot from points offset up and down at the muzzle. Each pellet gets its
 * own random spray and the full weapon damage and stats, and is placed on the layer for the
 * holder's side.
 */
using UnityEngine;

public class WeaponShotgun : WeaponBullet
{
	#region variables
	#endregion

	public WeaponShotgun()
        : base()
	{
	}

	public override void FireBullet()
	{
		Vector3 pos = new Vector3(0, 0, 0);

		// Spawn heights relative to the muzzle: i=0 at +0.1, i=1 at +0.6, and i=2 at 0.6 - 1.0 =
		// -0.4.
		for (int i = 0; i < 3; i++)
		{
			switch (i)
			{
				case 0:
					pos = new Vector3(muzzle.position.x, muzzle.position.y + 0.6f - 0.5f, muzzle.position.z);
					break;
				case 1:
					pos = new Vector3(muzzle.position.x, muzzle.position.y + 0.6f, muzzle.position.z);
					break;
				case 2:
					pos = new Vector3(muzzle.position.x, muzzle.position.y + 0.6f - (i * 0.5f), muzzle.position.z);
					break;
				default:
					break;
			}

			GameObject spawnedBullet = UnityEngine.Object.Instantiate(bulletToShoot, pos, muzzle.rotation);
			spawnedBullet.gameObject.layer = holder.tag == "Player" ? LayerMask.NameToLayer("BulletPlayer") : LayerMask.NameToLayer("BulletEnemy");
			Bullet bulletScript = spawnedBullet.GetComponent<Bullet>();
			BulletEffectHandler beh = spawnedBullet.GetComponent<BulletEffectHandler>();

		    // Only the first pellet is left unflagged in its BulletEffectHandler. The other two
		    // are flagged.
		    beh.flagged = i == 0 ? false : true;

			float recoil = UnityEngine.Random.Range(-sprayValue, sprayValue);
			bulletScript.setInitialVelocity((transform.TransformDirection(new Vector2(1, recoil)).normalized) * bulletSpeed);
			bulletScript.damage = GetDamage();
			bulletScript.timesToBounce = getTimesToBounce();
			bulletScript.pierceLayers = pierceLayers;
			bulletScript.maxDistance = maxDistance;
			bulletScript.timesToPierce = timesToPierce;

		}
	}
}
