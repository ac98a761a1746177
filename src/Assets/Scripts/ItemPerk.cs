/*
 * Passive item whose Use does nothing; applyPerk raises one stat chosen by perktype, scaled by
 * level. The changes go into shared game-handler values or the holder's movement and weapons, so
 * each call stacks on the previous ones.
 */
using UnityEngine;

public class ItemPerk : Item
{

    public PERKTYPE perktype;

    public enum PERKTYPE
    {
        DAMAGE, MOVEMENTSPEED, JUMPHEIGHT, SHOOTSPEED, FARSIGHT, NONE
    }

    public override void Use(PFCharacterMovement controller)
    {

    }

    public void applyPerk()
    {
        // NONE has no case, so it changes nothing.
        switch (perktype)
        {
            case PERKTYPE.DAMAGE:
                // Level 2 adds 0.1 to the multiplier.
                PFGameHandler.instance.PLAYERDAMAGE_MULTIPLIER += 0.05f * (float)level;
                break;
            case PERKTYPE.SHOOTSPEED:
                // Cooldown is divided by 1 + (level−1)·0.1: level 1 leaves it unchanged, and level
                // 3 divides it by 1.2.
                holder.getPrimaryWeapon().cooldown /= 1f + (((float)level - 1) * 0.1f);
                holder.getSecondaryWeapon().cooldown /= 1f + (((float)level - 1) * 0.1f);
                break;
            case PERKTYPE.MOVEMENTSPEED:
                PFCharacterMovement mvC = holder.GetComponent<PFCharacterMovement>();
                mvC.MaxSpeed += 0.1f * (float)level;
                mvC.BreakForce += 2f * (float)level;
                mvC.Acceleration += 2f * (float)level;
                break;
            case PERKTYPE.JUMPHEIGHT:
                mvC = holder.GetComponent<PFCharacterMovement>();
                // Level 2 adds 30 to JumpStrength.
                mvC.JumpStrength += 15f * (float)level;
                break;
            case PERKTYPE.FARSIGHT:
                PFGameHandler.instance.ZoomAmount += 0.2f * (float)level;
                break;
        }
    }

}
