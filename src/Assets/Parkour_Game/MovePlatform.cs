/*
 * Moves a kinematic platform back and forth between its start position and endPosition at constant
 * speed.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class MovePlatform : MonoBehaviour {

    public float speed = 1f;
    [HideInInspector]
    public Vector2 startPosition, endPosition = Vector2.zero;

    private Rigidbody2D rb2d;
    private Vector2 target;

	void Start () {
        rb2d = GetComponent<Rigidbody2D>();

        startPosition = transform.position;
        target = endPosition;

        rb2d.isKinematic = true;
	}
	
	void FixedUpdate () {
        Vector2 direction = target - rb2d.position;

        // Within 0.02 units the target flips. This step still uses the old direction, and the next
        // step heads back.
        if (direction.magnitude <= 0.02f)
        {
            target = target == endPosition ? startPosition : endPosition;
        }
        
        rb2d.velocity = direction.normalized * speed;
    }

}
