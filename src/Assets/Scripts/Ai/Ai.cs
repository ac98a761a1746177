using UnityEngine;

/// <summary>
/// Klasse die von allen KI's benutzt wird welche auf den AiComponents beruhen
/// </summary>
public class Ai : MonoBehaviour
{
    public LayerMask CollisionLayer; //Collision Layer für Collision checks
    public bool collidesLeft; //zeigt ob ein Collider direkt links vor der KI ist
    public bool collidesRight; //gleiches für rechts

    [HideInInspector]
    public BoxCollider2D coll;

    private Rigidbody2D rb2d;

    [HideInInspector]
    public PFNpcController controller; //controller 

    private AiComponents[] aiSystems; //enthält alle Components welche die KI beeinflussen 
    [HideInInspector]
    public bool left; //gibt an ob die KI gerade nach links schaut

    [HideInInspector]
    public bool blockRandomMovement; //gibt an ob random movement verhindern werden soll (setzt von AiFindEnemy)
    [HideInInspector]
    public bool isShooting; //gibt an ob die KI am schießen ist (setzt von AiShootAtEnemy)

    int collCounter;

    public void Awake()
    {
        coll = GetComponent<BoxCollider2D>();
        controller = GetComponent<PFNpcController>();
        aiSystems = GetComponents<AiComponents>();
        rb2d = GetComponent<Rigidbody2D>();
    }

    public void FixedUpdate()
    {
        // Side contacts are refreshed only every 20th physics step, so the first check runs on the
        // 21st step.
        if (collCounter >= 20)
        {
            collCounter = 0;
            collisionCheck();
        }
        collCounter++;

        foreach (AiComponents script in aiSystems)
        {
            // Facing changes only above a horizontal speed of 0.1, so a standing AI keeps its last
            // direction. It is updated before each component runs.
            if (rb2d)
                if (Mathf.Abs(rb2d.velocity.x) > 0.1f)
                    left = rb2d.velocity.x < 0;

            // Components run in GetComponents order, so later ones can override earlier movement
            // calls.
            script.UpdateAi();
        }

        if (controller)
        {
            if (collidesLeft || collidesRight)
            {
                // While chasing and blocked at a side, the AI jumps and keeps pushing into the
                // obstacle to climb it.
                if (blockRandomMovement)
                {
                    controller.Jump();
                    controller.move(collidesLeft ? -1 : (collidesRight ? 1 : 0));
                }
            }
        }
    }

    public void LateUpdate()
    {
        controller.resetMovement();
    }

    /// <summary>
    /// Checkt ob an den Seiten der KI ein Collider befindet welcher zum CollisionLayer gehört
    /// </summary>
    public void collisionCheck()
    {
        // Each strip is 0.1 wide, just outside the collider, and starts 0.1 above its bottom so
        // the floor underfoot does not count.
        Vector2 start = new Vector2(coll.bounds.min.x - 0.1f, coll.bounds.min.y + .1f);
        Vector2 end = new Vector2(coll.bounds.min.x, coll.bounds.max.y);
        collidesLeft = Physics2D.OverlapArea(start, end, CollisionLayer);

        start = new Vector2(coll.bounds.max.x, coll.bounds.min.y + .1f);
        end = new Vector2(coll.bounds.max.x + 0.1f, coll.bounds.max.y);

        collidesRight = Physics2D.OverlapArea(start, end, CollisionLayer);
    }
}
