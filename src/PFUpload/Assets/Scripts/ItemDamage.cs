/*
 * Base for damaging items with limited uses. It tracks amount, finds and hides the grenade force
 * bar, and computes damage from level and the player damage values.
 */
using UnityEngine;

public abstract class ItemDamage : Item {
    public float baseDamage;
    public int amount;

    public override void Awake()
    {
        base.Awake();
        findBar();
    }

    protected void findBar()
    {
        // The search runs only while barFG is unset, so once the bar is found, later calls do
        // nothing.
        if (!barFG)
        {
            GameObject bar = GameObject.Find("GrenadeForceBar");
            barFG = bar ? bar.transform : null;
            if (barFG)
                barFG.parent.gameObject.SetActive(false);
        }
    }

    protected Transform barFG;

    public float getDamage()
    {
        if (holder.tag == "Player")
        {
            // E.g. base 2 at level 3 with modifier 0 and multiplier 1 gives 2 × 1.5 = 3.
            return (baseDamage * (1f + (((float)level - 1f) * 0.25f)) + PFGameHandler.instance.PLAYERDAMAGE_MODIFIER) * PFGameHandler.instance.PLAYERDAMAGE_MULTIPLIER;
        }
        else
        {
            // Holders that are not the player deal a flat 0.5.
            return 0.5f;
        }
    }

    public override bool CanUse()
    {
        return !isOnCooldown() && amount > 0;
    }
}
