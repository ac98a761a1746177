/*
 * With a chance per bullet, swaps its sprite and adds a status effect with each enabled flag
 * copied over. Poison also sets 1 damage per interval of 1.
 */
using UnityEngine;

public class PickupStatusEffect : PickupBaseBullet {

	public bool poison;
	public bool electric;
	public bool slowdown;
	public bool lead;
	public bool boost;

	public float percentage;
	public Sprite spriteToChangeTo;

	
	public override void onActivatedBullet (SpriteAfterTickChanger sprite, Bullet bullet, GameObject obj)
	{
		// percentage is a 0..1 fraction; 0.25 affects about a quarter of bullets.
		if(Random.Range(0f, 1f) > percentage) return;
		
		if (spriteToChangeTo && sprite)
			sprite.changeSprite(spriteToChangeTo);
		BulletStatusEffect statusEffect = bullet.gameObject.AddComponent<BulletStatusEffect>();

		if(poison){
			statusEffect.dmg = 1;
			statusEffect.intervall = 1;
			statusEffect.poison = true;
		}

		if(electric){
			statusEffect.electric = true;
		}

		if(slowdown){
			statusEffect.slowdown = true;
		}

		if(lead){
			statusEffect.lead = true;
		}

		if(boost){
			statusEffect.boost = true;
		}
	}


}
