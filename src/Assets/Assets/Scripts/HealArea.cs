/*
 * Supplies the per-target effect for AreaIntervallEffect: targets with Hitpoints are healed by
 * healAmount, with this object given as the source.
 */
using UnityEngine;

public class HealArea : AreaIntervallEffect {

    public float healAmount;
	
    protected override void ApplyEffect(AreaSelector.selectedObject obj)
    {
        if (obj.hp != null)
            obj.hp.ApplyHeal(this.healAmount, this.gameObject);
    }
}
