/*
 * Slows the parent's fall to a random speed between 3 and 6 units per second, and removes the
 * parachute once the parent's vertical velocity is zero.
 */
using UnityEngine;

public class Parachute : MonoBehaviour {

    private Rigidbody2D rb2d;
    private Vector2 randDownforce;


	// Use this for initialization
	void Start () {
        rb2d = transform.parent.GetComponent<Rigidbody2D>();
        transform.localPosition = Vector3.zero;

        randDownforce = new Vector2(0, -3f - Random.Range(0f, 3f));

        rb2d.velocity = randDownforce;
	}
	
	// Update is called once per frame
	void Update () {
	    if(rb2d)
        {
            if(rb2d.velocity.y == 0)
            {
                Destroy(gameObject);
            }
        }
	}

    void FixedUpdate()
    {
        if(rb2d)
        {
            // Only a faster fall is clamped. Example: with a cap of -4.5, a fall at -7 becomes
            // -4.5.
            if (rb2d.velocity.y < randDownforce.y)
            {
                rb2d.velocity = new Vector2(rb2d.velocity.x, randDownforce.y);
            }
        }
    }
}
