/*
 * Walks the Ai toward AiFindEnemy's target while it is not shooting. It first turns to face the
 * target, then closes in until within minApproachDistance horizontally, unless a wall blocks that
 * side.
 */
using UnityEngine;

[RequireComponent(typeof(AiFindEnemy))]
public class AiMoveToEnemy : AiComponents
{
    public int minApproachDistance; //gibt an wie viele meter die KI von dem Gegner halten soll
    private AiFindEnemy findEnemyScript; //Script welches die KIs Ziele findet
    private Ai ai;

    private void Awake()
    {
        findEnemyScript = GetComponent<AiFindEnemy>();
        ai = GetComponent<Ai>();
    }

    public override void UpdateAi()
    {
        if (findEnemyScript.target != null && !ai.isShooting)
        {
            Vector2 direction = findEnemyScript.target.transform.position - gameObject.transform.position;

            // ai.left comes from the Rigidbody's x velocity in Ai.FixedUpdate. One move step
            // toward the target, when facing away, turns the Ai around.
            if (findEnemyScript.ai.left && direction.x > 0)
                findEnemyScript.ai.controller.move(1);
            else if (!findEnemyScript.ai.left && direction.x < 0)
                findEnemyScript.ai.controller.move(-1);


            // With minApproachDistance 3, a target 5 units to the left gives move(-1). At 2 units
            // it stops advancing, though the turn step above may still move it.
            if (Mathf.Abs(gameObject.transform.position.x - findEnemyScript.target.transform.position.x) > minApproachDistance)
            {
                if (direction.x < 0 && !findEnemyScript.ai.collidesLeft)
                {
                    findEnemyScript.ai.controller.move(-1);
                }
                else if (direction.x > 0 && !findEnemyScript.ai.collidesRight)
                {
                    findEnemyScript.ai.controller.move(1);
                }
            }
        }
    }
}
