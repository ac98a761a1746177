/*
 * Pickup whose effect is applied per bullet. Activation itself does nothing, and
 * BulletEffectHandler calls onActivatedBullet for each new player bullet.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class PickupBaseBullet : PickupBase
{

    public override void onActivated()
    {

    }

    protected override void Remove()
    {
        // Removes the pickup from the bullet set first, then from the general set.
        PFGameHandler.instance.pickupHandler.activePickupsBullet.Remove(this);
        base.Remove();
    }

    public abstract void onActivatedBullet(SpriteAfterTickChanger sprite, Bullet bullet, GameObject obj);
}
