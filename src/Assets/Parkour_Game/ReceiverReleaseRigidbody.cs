/*
 * When activated, frees all rigidbody constraints so physics moves the object, then destroys it
 * after destroyAfterSeconds.
 */
using UnityEngine;

public class ReceiverReleaseRigidbody : ButtonReceiver
{
    public override void activate()
    {
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        Destroy(gameObject, destroyAfterSeconds);
    }

    public float destroyAfterSeconds = 8f;
}
