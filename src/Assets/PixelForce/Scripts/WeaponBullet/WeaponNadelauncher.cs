/*
 * Grenade launcher. It spawns the projectile with zero velocity and copies the weapon stats onto
 * it. It sets the projectile's layer and Explosion target to the opposing side, then launches it
 * with one impulse forward along the muzzle and upward by upSpeed.
 */
using UnityEngine;

public class WeaponNadelauncher : WeaponBullet
{
	#region variables
	public float upSpeed;
	#endregion

	public WeaponNadelauncher()
        : base()
	{
	}

    public override void FireBullet()
    {
		GameObject spawnedBullet = UnityEngine.Object.Instantiate(bulletToShoot, muzzle.position, muzzle.rotation);
        Explosion explScript = spawnedBullet.GetComponent<Explosion>();
        Bullet bulletScript = spawnedBullet.GetComponent<Bullet>();
        // The actual motion comes from the impulse at the end. Setting zero here only resets the
        // bullet's stored velocities.
        bulletScript.setInitialVelocity(Vector2.zero);
        bulletScript.damage = GetDamage();
        bulletScript.timesToBounce = getTimesToBounce();
        bulletScript.pierceLayers = pierceLayers;
        bulletScript.maxDistance = maxDistance;
        bulletScript.timesToPierce = timesToPierce;

        if (holder.tag == "Player")
        {
            spawnedBullet.gameObject.layer = LayerMask.NameToLayer("BulletPlayer");
            explScript.damageTo = Explosion.DAMAGE_TO.enemy;
        }
        else
        {
            spawnedBullet.gameObject.layer = LayerMask.NameToLayer("BulletEnemy");
            explScript.damageTo = Explosion.DAMAGE_TO.player;
        }

        // The horizontal impulse uses only the x of the muzzle's right axis, so facing left gives
        // a negative push. The vertical part is upSpeed.
        spawnedBullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(muzzle.transform.right.x * bulletSpeed, upSpeed), ForceMode2D.Impulse);
    }
}
