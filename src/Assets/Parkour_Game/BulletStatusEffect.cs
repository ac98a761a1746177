/*
 * Applies status effects to an Enemy-tagged object the bullet collides with. Each enabled flag
 * adds its effect independently, so several effects can combine on one hit.
 */
using UnityEngine;

public class BulletStatusEffect : BulletEffectBase {

    public float dmg = 0f;
    public float intervall = 0f;

    public override void onCollision(Collision2D coll)
    {
        if (coll.gameObject.tag == "Enemy")
        {
            PFCharacterMovement controller = coll.gameObject.GetComponent<PFCharacterMovement>();

            // Starts the target's poison ticks of dmg every intervall seconds; a target that is
            // already poisoned keeps its first poison.
            if (poison)
            {
                coll.gameObject.GetComponent<Hitpoints>().applyPoison(dmg, intervall);
            }

            if (electric)
            {
                if (controller)
                {
                    controller.Stun(1f);
                }
            }

            if (slowdown)
            {
                if (controller)
                {
                    // The speed is halved again on every hit, so two slowing hits leave a quarter
                    // of it.
                    controller.MaxSpeed *= 0.5f;
                }
            }

            if (lead)
            {
                if (controller)
                {
                    controller.JumpStrength = 0f;
                }
            }

            if (boost)
            {
                Rigidbody2D CollRigidbody = coll.gameObject.GetComponent<Rigidbody2D>();
                if (CollRigidbody != null)
                {
                    // Keeps the horizontal speed and sets the upward speed to 10.
                    CollRigidbody.velocity = new Vector2(CollRigidbody.velocity.x, 10); 
                }
            }
        }
    }

    public bool poison;
    public bool electric;
    public bool slowdown;
    public bool lead;
    public bool boost;
}
