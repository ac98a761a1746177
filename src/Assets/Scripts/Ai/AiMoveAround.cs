using UnityEngine;

[RequireComponent(typeof(BoxCollider2D), typeof(Ai))]
public class AiMoveAround : AiComponents
{
    private const int ACTION_IDLE = 0; //stellt bleiben stehen dar
    private const int ACTION_MOVE_LEFT = 1; //stellt links gehen dar
    private const int ACTION_MOVE_RIGHT = 2; //stellt rechts gehen dar

    public float timeTilNextAction = 1.0f; //gibt an wie lange die KI bis zur naechsten Action bracuht

    [HideInInspector]
    public bool cliffLeft; //gibt an ob ein Abgrund direkt links von der KI ist
    [HideInInspector]
    public bool cliffRight; //gibt an ob ein Abgrund direkt rechts von der KI ist
    public float maxJumpDownHeight;//gibt an welche Höhe die KI um gewissen Abgrunden im Random Movement zu springen

    /// <summary>
    /// -1 means no action yet, so the default branch holds still. With lastAction 0 and an interval
    /// of 1, the first decision comes at one second.
    /// </summary>
    private int currentAction = -1;
    private float lastAction;
    private Ai ai;
    private int cliffCheckCounter;

    private void Awake()
    {
        ai = GetComponent<Ai>();
    }

    public override void UpdateAi()
    {
        // Random wandering pauses while chasing or shooting.
        if (!ai.blockRandomMovement && !ai.isShooting)
        {
            if (lastAction + timeTilNextAction <= Time.time)
            {
                nextAction();
            }

            // This refreshes side contacts every step while wandering, in addition to Ai's
            // every-20th-step check.
            ai.collisionCheck();
            switch (currentAction)
            {
                case ACTION_IDLE:
                    ai.controller.move(0);
                    break;
                case ACTION_MOVE_LEFT:

                    cliffCheck();

                    // A cliff only stops the walk. The jump below still fires on a contact at
                    // either side.
                    if (!cliffLeft)
                    {
                        ai.controller.move(-1);
                    }
                    if (ai.controller)
                    {
                        if (ai.collidesLeft || ai.collidesRight)
                        {
                            ai.controller.Jump();
                        }
                    }
                    break;
                case ACTION_MOVE_RIGHT:

                    cliffCheck();

                    if (!cliffRight)
                    {
                        ai.controller.move(1);
                    }
                    if (ai.controller)
                    {
                        if (ai.collidesLeft || ai.collidesRight)
                        {
                            ai.controller.Jump();
                        }
                    }
                    break;
                default:
                    ai.controller.move(0);
                    break;
            }
        }
    }

    /// <summary>
    /// Decides on the Action taken after a certain Timespan
    /// </summary>

    protected virtual void nextAction()
    {
        // Every move is followed by an idle period.
        if (currentAction != ACTION_IDLE)
        {
            currentAction = ACTION_IDLE;
        }
        else
        {
            // The integer maximum is exclusive, so the roll is 0 to 3. Idle comes up 50 percent of
            // the time, left 25 percent and right 25 percent.
            int randAct = Random.Range(0, 4);
            switch (randAct)
            {
                case 0:
                    currentAction = ACTION_IDLE;
                    break;
                case 1:
                    currentAction = ACTION_MOVE_LEFT;
                    break;
                case 2:
                    currentAction = ACTION_MOVE_RIGHT;
                    break;
                default:
                    currentAction = ACTION_IDLE;
                    break;
            }
        }
        lastAction = Time.time;
        // Each action lasts between 1 and 2 seconds.
        timeTilNextAction = Random.Range(1f, 2f);
    }

    /// <summary>
    /// Checkt ob an der linke bzw rechten Seite ein Abgrund zum fallen ist
    /// </summary>
    protected void cliffCheck()
    {
        // The cliff flags refresh only every fifth call and hold their old values in between. Left
        // and right moves share one counter.
        cliffCheckCounter++;
        if (cliffCheckCounter < 5)
        {
            return;
        }

        // A cliff means no CollisionLayer ground within maxJumpDownHeight below a point 0.5 to
        // that side. Shallower drops are walked down.
        cliffLeft = !Physics2D.Raycast(new Vector2(gameObject.transform.position.x - 0.5f, gameObject.transform.position.y), Vector2.down, maxJumpDownHeight, ai.CollisionLayer);
        cliffRight = !Physics2D.Raycast(new Vector2(gameObject.transform.position.x + 0.5f, gameObject.transform.position.y), Vector2.down, maxJumpDownHeight, ai.CollisionLayer);
        cliffCheckCounter = 0;
    }
}
