/*
 * Supplies the per-target effect for AreaIntervallEffect: targets with Hitpoints take the damage
 * amount, with this object passed as the source.
 */
using UnityEngine;

public class DamageArea : AreaIntervallEffect
{
    public float damage;

    protected override void ApplyEffect(AreaSelector.selectedObject obj)
    {

        if (obj.hp != null)
            obj.hp.ApplyDamage(this.damage, this.gameObject);
    }
}
