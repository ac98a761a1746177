/*
 * While a body stays in this trigger, each physics step subtracts its horizontal offset from the
 * ladder from its x velocity, pulling it toward the ladder's center line.
 */
using UnityEngine;

public class LadderHelper : MonoBehaviour {

    private void OnTriggerStay2D(Collider2D coll)
    {
        float xDiff = coll.transform.position.x - this.transform.position.x;
        coll.attachedRigidbody.velocity = new Vector2(coll.attachedRigidbody.velocity.x-xDiff, coll.attachedRigidbody.velocity.y);
    }
}
