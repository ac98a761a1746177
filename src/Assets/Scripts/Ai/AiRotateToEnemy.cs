/*
 * Turns the whole object around Z so its local x axis points at AiFindEnemy's target, and keeps
 * the last rotation when there is none.
 */
using UnityEngine;

[RequireComponent(typeof(AiFindEnemy))]
public class AiRotateToEnemy : AiComponents
{
    private AiFindEnemy findEnemyScript; //Script welches die KIs Ziele findet

    private void Awake()
    {
        findEnemyScript = GetComponent<AiFindEnemy>();
    }
    public override void UpdateAi()
    {
        if (findEnemyScript.target != null)
        {
            float angle = Mathf.Atan2(findEnemyScript.target.transform.position.y - transform.position.y, findEnemyScript.target.transform.position.x - transform.position.x);
            // Atan2 gives radians, converted here to degrees. A target straight above gives 90°,
            // and one to the left gives 180°.
            transform.rotation = Quaternion.Euler(0, 0, angle * 180 / Mathf.PI);
        }
    }
}
