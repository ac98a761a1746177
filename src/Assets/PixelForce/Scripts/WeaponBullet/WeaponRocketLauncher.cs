/*
 * Writes the holder-dependent layer, explosion target, damage and friendly flag onto the
 * bulletToShoot object itself, then instantiates it at the muzzle. Each copy therefore inherits
 * the values set just before it was spawned.
 */
using UnityEngine;

public class WeaponRocketLauncher : WeaponBullet
{
	public WeaponRocketLauncher()
        : base()
	{
	}

	public override void FireBullet()
	{
        GameObject spawned = bulletToShoot;
        Missile missileScript = spawned.GetComponent<Missile>();
        Explosion explScript = spawned.GetComponent<Explosion>();

        if (holder.tag == "Player")            
        {
            spawned.gameObject.layer = LayerMask.NameToLayer("BulletPlayer");
            explScript.damageTo = Explosion.DAMAGE_TO.enemy;
        }
        else
        {
            spawned.gameObject.layer = LayerMask.NameToLayer("BulletEnemy");
            explScript.damageTo = Explosion.DAMAGE_TO.player;
        }

        explScript.dmg = GetDamage();
        // Missiles count as friendly only when the player fires them.
        missileScript.friendly = holder.tag == "Player";

		UnityEngine.Object.Instantiate(spawned, muzzle.position, muzzle.rotation);
	}
}
