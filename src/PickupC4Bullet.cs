/*
 * With a percent chance, makes a bullet explode on impact, damaging enemies and static environment
 * within radius 1.5 for half the bullet's damage.
 */
using UnityEngine;

public class PickupC4Bullet : PickupBaseBullet {
	
	public float percent;
	
	public override void onActivatedBullet (SpriteAfterTickChanger sprite, Bullet bullet, GameObject obj)
	{
		// The explosive check keeps a bullet from getting a second Explosion.
		if (Random.value > 1f-(percent/100) && !bullet.explosive){
			bullet.explosive = true;
			Explosion explosion = obj.AddComponent<Explosion>();
			explosion.explodeOnCollide = true;
			explosion.explosionAnimation = Resources.Load("explosion_0") as GameObject;
			explosion.damageTo = Explosion.DAMAGE_TO.enemy;
			explosion.dmg = bullet.damage/2;
			explosion.radius = 1.5f;
			explosion.staticEnvironmentDamage = true;
		}
	}
}
