/*
 * For each bullet on the BulletPlayer layer, every active bullet pickup gets to change that bullet
 * through onActivatedBullet, unless flagged is set.
 */
using UnityEngine;

public class BulletEffectHandler : MonoBehaviour {

	Bullet bullet;
    SpriteAfterTickChanger sprChanger;

	public bool flagged;
    private void Start()
    {
        if (gameObject.layer == LayerMask.NameToLayer("BulletPlayer")) {
			bullet = GetComponent<Bullet> ();
            sprChanger = GetComponent<SpriteAfterTickChanger>();
			foreach (PickupBaseBullet p in PFGameHandler.instance.pickupHandler.activePickupsBullet) {
				// flagged is checked again before each pickup, so a true value skips all of them.
				if (!flagged) {
					p.onActivatedBullet (sprChanger, bullet, gameObject);
				}
			}
		}
    }
}
