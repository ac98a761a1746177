/*
 * Fires a rocket toward the player as soon as the base class sees them.
 */
using UnityEngine;

public class AIStandingRocketman : AIStanding
{
    [Header("Rocketman Specific")]
    public GameObject rocketToShoot;
    public Vector3 rocketSpawnOffset;

    public override void doTask()
    {
        float xDist = playerTransform.position.x - transform.position.x;

        // Multiplying the offset x by localScale.x mirrors the spawn point when the sprite is
        // flipped.
        GameObject rocket = Instantiate(rocketToShoot, getEyePosition() + new Vector3(rocketSpawnOffset.x * transform.localScale.x, rocketSpawnOffset.y, 0), Quaternion.identity);
        // For xDist 5 the velocity is (5.5, 6.5).
        rocket.GetComponent<Rigidbody2D>().velocity = new Vector2(xDist * 1.1f, Mathf.Abs(xDist * 1.3f));
    }
}
