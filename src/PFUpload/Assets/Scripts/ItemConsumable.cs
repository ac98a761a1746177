/*
 * Base for items with charges, which are stored in ItemInfoAmmo. CanUse also needs at least one
 * charge, and Use applies the subclass effect before it spends a charge. Awake hides the grenade
 * force bar if it exists.
 */
using System;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(ItemInfoAmmo))]
public abstract class ItemConsumable : Item
{
    ItemInfoAmmo ammo;
    public int Charges
    {
        // The value read is capped at maxAmmo, e.g. current 7 and max 5 give 5.
        get { if (!ammo) ammo = GetComponent<ItemInfoAmmo>(); return Math.Min(ammo.getCurrentAmmo(), ammo.maxAmmo); }
        private set { if (!ammo) ammo = GetComponent<ItemInfoAmmo>(); ammo.setCurrentAmmo(value); }
    }

    public override void Awake()
    {
        base.Awake();
        GameObject bar = GameObject.Find("GrenadeForceBar");
        if (bar)
            bar.transform.parent.gameObject.SetActive(false);
    }

    public override bool CanUse()
    {
        return base.CanUse() && Charges > 0;
    }

    public override void Use(PFCharacterMovement controller)
    {
        applyItemEffect();
        // The decrement reads the capped value, so 7 with a max of 5 is stored as 4.
        Charges--;
    }
    protected abstract void applyItemEffect();
}
