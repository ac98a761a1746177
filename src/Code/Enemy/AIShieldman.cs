/*
 * Pushes the player when they enter this trigger, horizontally away from the parent's side and
 * upward by knockbackForce.y.
 */
using UnityEngine;

public class AIShieldman : MonoBehaviour {

	public Sprite spriteActive;
	public Sprite spriteInactive;
    public Vector2 knockbackForce;

	public void OnTriggerEnter2D(Collider2D collision) {
		bool dir = transform.parent.position.x > transform.position.x;
		if(collision.tag.Equals("Player")) {
            collision.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(dir ? -knockbackForce.x : knockbackForce.x, knockbackForce.y));
		}
	}
}
