/*
 * Claymore item. When the holder stands on ground, Use spends one amount, sets up the claymore
 * prefab and creates a copy of it. The cooldown restarts only on ground, so pressing in the air
 * costs no time.
 */
using UnityEngine;

public class ItemClaymore : ItemDamage
{
    public GameObject claymoreObject;

    public override void Use(PFCharacterMovement movementComponent)
    {
        if (movementComponent.isOnGround())
        {
            amount--;
            // go is the prefab itself, so these settings pass to the copy and also stay on the
            // prefab.
            GameObject go = claymoreObject;
            Claymore claymore = go.GetComponent<Claymore>();
            Explosion explosion = go.GetComponent<Explosion>();
            explosion.dmg = getDamage();
            explosion.damageTo = Explosion.DAMAGE_TO.enemy;
            // The grandparent transform is treated as the carrier; its tag, rotation and position
            // decide the side and pose.
            claymore.friendly = this.transform.parent.parent.tag == "Player";
            claymore.transform.rotation = this.transform.parent.parent.rotation;
            claymore.transform.position = this.transform.parent.parent.position;
            Instantiate(go);
        }
    }
    protected override float getCooldown(PFCharacterMovement controller)
    {
        // Returning cooldownCounter leaves the counter unchanged when not on ground.
        return controller.isOnGround() ? cooldown : cooldownCounter;
    }

}
