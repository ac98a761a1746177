/*
 * Homing projectile that first flies straight and then steers toward an opponent it can see. Awake
 * picks layer masks from the friendly flag, pushes the missile forward with one impulse and starts
 * LookForTarget. LookForTarget checks every 0.3 s for an opponent inside targetRadius that a
 * raycast reaches without anything in between. Once a target is locked it stops the missile and
 * hands over to ApproachTarget, which turns toward the target and pushes it closer every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoMissile : Missile
{
    public GameObject target;
    public LayerMask targetRayTrace;
    public LayerMask targetOverlap;
    public float targetRadius;

    override public void Awake()
    {
        base.Awake();
        if (friendly)
        {
            // The ray mask also holds both collision layers so walls can block line of sight,
            // while the overlap mask holds only the opposing side.
            targetRayTrace = LayerMask.GetMask("Enemy") | LayerMask.GetMask("StaticCollision") | LayerMask.GetMask("DynamicCollision");
            targetOverlap = LayerMask.GetMask("Enemy");
        }
        else
        {
            targetRayTrace = LayerMask.GetMask("Player") | LayerMask.GetMask("StaticCollision") | LayerMask.GetMask("DynamicCollision");
            targetOverlap = LayerMask.GetMask("Player");
        }
        rb2d.AddForce(transform.right * speed, ForceMode2D.Impulse);
        StartCoroutine("LookForTarget");
    }

    IEnumerator LookForTarget()
    {
        while (!target)
        {
            Collider2D[] colls = Physics2D.OverlapCircleAll(new Vector2(transform.position.x, transform.position.y), targetRadius, targetOverlap);
            foreach (Collider2D col in colls)
            {
                if (col)
                {
                    if ((col.tag == "Player" && !friendly) || (col.tag == "Enemy" && friendly))
                    {
                        Vector2 rayDirection = col.transform.position - transform.position;
                        RaycastHit2D hit;
                        // The ray stops at the first collider on the mask, so the candidate counts
                        // only if nothing solid lies before it.
                        if (hit = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 0.5f), rayDirection, targetRadius, targetRayTrace))
                        {
                            if (hit.transform == col.transform)
                            {
                                target = col.gameObject;
                                break;
                            }
                        }
                    }
                }
            }
            // After a lock, the loop still waits this 0.3 s before it exits and homing starts.
            yield return new WaitForSeconds(.3f);
        }
        // Velocity is cleared so the homing impulses start from rest rather than adding to the
        // launch impulse.
        rb2d.velocity = Vector2.zero;
        StartCoroutine("ApproachTarget");
    }

    IEnumerator ApproachTarget()
    {
        // Stops once within 1 unit or when the target is destroyed, and no further steering force
        // is added after that.
        while (target && Vector2.Distance(transform.position, target.transform.position) > 1f)
        {
            Vector2 diff = (new Vector3(target.transform.position.x, target.transform.position.y + 0.5f, target.transform.position.z) - transform.position);
            diff.Normalize();
            // Each frame adds 5% of speed as an impulse, e.g. speed 10 gives 0.5 per frame, and
            // these add up over time.
            Vector2 desiredVelocity = diff * speed * 0.05f;
            float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0f, 0f, rot_z);
            rb2d.AddForce(desiredVelocity, ForceMode2D.Impulse);
            yield return null;
        }
    }
}
