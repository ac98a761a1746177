/*
 * When the base class sees the player, switches to the throwing sprite, waits 0.4 s, throws a
 * spinning crate toward the player, and goes back to idle 0.05 s later.
 */
using UnityEngine;
using System.Collections;

public class AiCrateman : AIStanding {

    [Header("Crateman Specific")]
    public Sprite spriteIdle;
    public Sprite spriteThrowing;

    public Vector3 crateSpawnOffset;
    public GameObject crateToThrow;
    private SpriteRenderer sprRend;

    // Use this for initialization
    void Start () {
        sprRend = GetComponent<SpriteRenderer>();
    }

    public override void doTask()
    {
        StartCoroutine(throwCrate());
    }

    IEnumerator throwCrate()
    {
        sprRend.sprite = spriteThrowing;
        yield return new WaitForSeconds(0.4f);
        // The player may be gone after the wait. Unity's null check on destroyed objects skips the
        // throw, but the sprite still resets.
        if (playerTransform != null && transform != null)
        {
            float xDist = playerTransform.position.x - transform.position.x;
            // The offset x is scaled by localScale.x so the spawn point mirrors with the sprite.
            GameObject nade = Instantiate(crateToThrow, getEyePosition() + new Vector3(crateSpawnOffset.x * transform.localScale.x, crateSpawnOffset.y, 0), Quaternion.identity);
            // The vertical speed has the sign of xDist. For xDist -2 the velocity is (-6, -0.8),
            // so throws to the left go slightly downward.
            nade.GetComponent<Rigidbody2D>().velocity = new Vector2(xDist * 3, xDist * .4f);
            nade.GetComponent<Rigidbody2D>().AddTorque(800);
        }
        yield return new WaitForSeconds(.05f);
        sprRend.sprite = spriteIdle;
    }
}
