/*
 * Throws a grenade when the base class resets the animator task, which happens animatorTaskLength
 * seconds after the player is seen; doTask itself does nothing.
 */
using UnityEngine;

public class AIStandingGrenademan : AIStanding
{
    [Header("Grenademan Specific")]
    public GameObject grenadeToThrow;
    public float throwableTorque = 40;

    public override void doTask()
    {
    }

    protected override void resetAnimatorTask()
    {
        base.resetAnimatorTask();
        float xDist = 0;

        if (playerTransform != null)
        {
            xDist = playerTransform.position.x - transform.position.x;
        }

        GameObject nade = Instantiate(grenadeToThrow, getEyePosition(), Quaternion.identity);
        // The throw speed grows with the horizontal distance. For xDist -4 the velocity is (-6,
        // 6). With no player transform, xDist stays 0 and the grenade just drops.
        nade.GetComponent<Rigidbody2D>().velocity = new Vector2(xDist * 1.5f, Mathf.Abs(xDist * 1.5f));
        nade.GetComponent<Rigidbody2D>().AddTorque(throwableTorque);
    }
}
