/*
 * Base for usable items. Awake reads the saved level and Start scales cooldown by level once.
 * Interact runs Use only when CanUse passes and restarts the cooldown counter, which Update counts
 * down by frame time. Subclasses override Use, CanUse and getCooldown to add ammo, charges or
 * ground checks.
 */
using UnityEngine;

public abstract class Item : MonoBehaviour
{
    [Header("Item Info")]
    public string identifier;
    protected ItemInfo iteminfo;
    public int level = 0;

    protected float cooldownCounter;
    public float cooldown;

    public PFCharacterController holder;

    public bool isDefaultStartWeapon = false;

    public virtual void Awake()
    {
        iteminfo = GetComponent<ItemInfo>();
        level = SaveKeys.getItemLevel(iteminfo.linkedItem);
        // A saved level of 0 is treated as level 1.
        if (level == 0)
            level = 1;
        if (isDefaultStartWeapon && level < 1)
            level = 1;
    }

    void Start()
    {
        calculateCooldown();
    }

    public virtual bool CanUse()
    {
        return !isOnCooldown();
    }

    public bool isOnCooldown()
    {
        return cooldownCounter > 0;
    }

    protected void calculateCooldown()
    {
        // Rewrites cooldown in place, so every call divides again.
        if (holder && holder.tag == "Player")
        {
            // Level 1 leaves the cooldown unchanged; level 5 divides by 1.5, turning 3 s into 2 s.
            cooldown = cooldown / (1 + (((float)level - 1) / 8f));
        }
        else
        {
            // Items without a holder or held by a non-player get a fixed 0.01 s.
            cooldown = 0.01f;
        }
        
    }

    protected virtual float getCooldown(PFCharacterMovement movementComponent)
    {
        return cooldown;
    }

    protected virtual float getCooldown()
    {
        return cooldown;
    }

    public virtual void Interact(PFCharacterMovement movementComponent)
    {
        if (CanUse())
        {
            // The counter is set before Use runs, so an override of getCooldown decides how long
            // this use blocks the next one.
            cooldownCounter = getCooldown(movementComponent);
            Use(movementComponent);
        }
    }

    public abstract void Use(PFCharacterMovement controller);

    public virtual void Update()
    {
        // The counter stops slightly below zero, and isOnCooldown checks for a value above 0.
        if (cooldownCounter >= 0)
            cooldownCounter -= Time.deltaTime;
    }
}
