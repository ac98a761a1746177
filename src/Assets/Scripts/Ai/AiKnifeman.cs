/*
 * Melee enemy with two states. In ATTACKING it walks toward AiFindEnemy's target until within 0.8
 * units horizontally, then calls Shoot once and clears the target. It then switches to RUNNING and
 * moves the other way for runAwayDuration before returning to ATTACKING. AiFindEnemy stops
 * searching while RUNNING and forces ATTACKING when hit by a player bullet.
 */
using System.Collections;
using UnityEngine;

public class AiKnifeman : AiComponents
{
    public enum State
    {
        RUNNING,
        ATTACKING
    }

    [HideInInspector]
    public State state = State.ATTACKING;
    private bool first = true;

    private AiFindEnemy findEnemyScript;
    public GameObject exclamationMark;
    public float runAwayDuration;
    private int otherDirection;

    public void Awake()
    {
        findEnemyScript = GetComponent<AiFindEnemy>();
    }

    public override void UpdateAi()
    {
        if (state == State.ATTACKING)
        {
            MoveTowardsEnemy();
        }
        else if (state == State.RUNNING)
        {
            // otherDirection was fixed at the moment of the attack, so it keeps running the same
            // way for the whole retreat.
            findEnemyScript.ai.controller.move(otherDirection);
        }
    }

    IEnumerator RunAway()
    {
        float start = Time.time;
        // Checks once per frame until runAwayDuration seconds have passed.
        while (Time.time < start + runAwayDuration)
        {
            yield return null;
        }
        state = State.ATTACKING;
    }

    private void MoveTowardsEnemy()
    {
        if (findEnemyScript.target)
        {
            if (first)
            {
                Instantiate(exclamationMark, transform.position + new Vector3(0, 1.5f, 0), Quaternion.identity);
                // A RunAway still running, for example after a hit cut the retreat short, is
                // stopped here so it cannot switch the state back later.
                StopAllCoroutines();
                first = false;
            }

            Vector2 direction = findEnemyScript.target.transform.position - gameObject.transform.position;

            if (Mathf.Abs(gameObject.transform.position.x - findEnemyScript.target.transform.position.x) > 0.8f)
            {
                // Wall flags come from Ai's collision check, so it waits instead of walking into a
                // wall.
                if (direction.x < 0 && !findEnemyScript.ai.collidesLeft)
                {
                    findEnemyScript.ai.controller.move(-1);
                }
                else if (direction.x > 0 && !findEnemyScript.ai.collidesRight)
                {
                    findEnemyScript.ai.controller.move(1);
                }
            }
            else
            {
                // Runs away from the target: a target on the left (x < 0) gives 1, to the right.
                otherDirection = direction.x < 0 ? 1 : -1;
                findEnemyScript.ai.controller.Shoot();
                StartCoroutine(RunAway());
                state = State.RUNNING;
                first = true;
                findEnemyScript.target = null;
            }
        }
    }
}
