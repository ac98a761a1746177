/*
 * Launches the player up and to one side when they enter this trigger, unless the booster's
 * animation is already in its active state. The sprite is flipped to match the set direction.
 */
using UnityEngine;

public class Sidebooster : MonoBehaviour
{
    public float force;
    private Animator animator;
    public enum Richtungen { links, rechts };
    public Richtungen richtung = Richtungen.rechts;
    private SpriteRenderer sprite;

    void Start()
    {
        this.animator = GetComponent<Animator>();
        this.sprite= GetComponent<SpriteRenderer>();
    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            // Being in the active animation state acts as a cooldown; while it plays, further
            // entries are ignored.
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("sidebooster_active"))
            {
                Vector2 richt = Vector2.left;

                // The switch sets both the push direction and the sprite's facing, so the two
                // always agree.
                switch (richtung)
                {
                    case Richtungen.rechts:
                        richt = Vector2.right;
                        sprite.flipX = false;
                        break;
                    case Richtungen.links:
                        richt = Vector2.left;
                        sprite.flipX = true;
                        break;
                    default:
                        break;
                }
                coll.GetComponent<PFCharacterMovement>().StunTillGround();
                animator.SetTrigger("wasActivated");

                // Lifting the body 0.3 units and zeroing its velocity makes each launch start the
                // same way, whatever the player's speed was.
                coll.attachedRigidbody.position = coll.attachedRigidbody.position + new Vector2(0f, 0.3f);
                coll.attachedRigidbody.velocity = new Vector2(0f, 0f);
                // Two impulses of equal size give a diagonal launch, e.g. force 10 to the right
                // gives (10, 10) before mass scaling.
                coll.attachedRigidbody.AddForce(Vector2.up * this.force, ForceMode2D.Impulse);
                coll.attachedRigidbody.AddForce(richt * this.force, ForceMode2D.Impulse);
            }
        }
    }
}
