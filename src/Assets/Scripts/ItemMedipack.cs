/*
 * Consumable that heals its holder's Hitpoints by hpToHeal and can be used only while the holder
 * is below its maximum hitpoints.
 */
using UnityEngine;

public class ItemMedipack : ItemConsumable
{
    [SerializeField]
    [Range(0f, 10f)]
    private float hpToHeal;

    private Hitpoints _hp;
    /// <summary>
    /// Looked up on first access once a holder exists and cached after that; it stays null while
    /// there is no holder.
    /// </summary>
    private Hitpoints hp
    {
        get
        {
            if (!_hp)
            {
                if (!holder) //For WeaponTrunk
                {
                    return null;
                }
                _hp = holder.GetComponent<Hitpoints>();
            }
            return _hp;
        }
    }
    protected override void applyItemEffect()
    {
        hp.ApplyHeal(hpToHeal, gameObject);
    }

    public override bool CanUse()
    {
        return base.CanUse() && hp.hitpoints < hp.maxHitpoints;
    }
}
