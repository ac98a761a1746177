/*
 * Moves a rigidbody in a circle of the given radius around the player's current position,
 * advancing its own clock by fixedDeltaTime in FixedUpdate. The random start time spreads several
 * orbiters around the circle, and speed is in radians per second.
 */
using UnityEngine;

public class RotateAroundPlayer : MonoBehaviour
{

	private Rigidbody2D rb2d;

	private Transform player;
	public float radius = 2f;
	public float speed = 1f;

	private Vector3 currentLoc;

	private float ownTime;

	void Start()
	{
		rb2d = GetComponent<Rigidbody2D>();
		player = PFGameHandler.instance.player.transform;
		ownTime = Random.Range (0, 100f);
	}

	void FixedUpdate()
	{
		ownTime += Time.fixedDeltaTime;
		currentLoc.x = Mathf.Cos(ownTime * speed) * radius;
		currentLoc.y = Mathf.Sin(ownTime * speed) * radius;
		// Movement stops while the player's transform does not exist.
		if (player != null) {
			rb2d.MovePosition((Vector2)(currentLoc + player.position));
		}
	}
}
