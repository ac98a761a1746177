/*
 * Makes a platform fall after the player first lands on it: it becomes non-kinematic after
 * secondsTilDrop and is destroyed timeTillDestroy seconds after that first contact.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class FallPlatform : MonoBehaviour {

    private Rigidbody2D rb2d;

    public float secondsTilDrop;
    public float timeTillDestroy;

    private bool triggered=false;
	public void Start () {
        rb2d = GetComponent<Rigidbody2D>();
	}
    private void OnCollisionEnter2D(Collision2D coll)
    {
        // triggered keeps later landings from scheduling extra drops or extra Destroy calls; both
        // timers start at the same moment.
        if(!triggered && coll.gameObject.tag=="Player")
        {
            this.Invoke("DropPlatform", this.secondsTilDrop);
            this.triggered = true;
            Destroy(this.gameObject, this.timeTillDestroy);
        }
    }
    void DropPlatform()
    {
        // Switching off kinematic mode hands the body to physics, so gravity pulls the platform
        // down.
        rb2d.isKinematic = false;
    }
}
