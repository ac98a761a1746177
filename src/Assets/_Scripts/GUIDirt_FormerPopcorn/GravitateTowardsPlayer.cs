/*
 * Pulls a 2D rigidbody with a constant force toward a point one unit above the player, but only
 * while it is closer than gravitateRadius.
 */
using UnityEngine;

public class GravitateTowardsPlayer : MonoBehaviour {

	public float gravitateRadius;
	public float gravitateForce;

	private Transform player;
	private Rigidbody2D rb2d;

	// Use this for initialization
	void Start () {
		player = PFGameHandler.instance.player.transform;
		rb2d = GetComponent<Rigidbody2D>();
	}

	void FixedUpdate() {

		Vector3 pos = new Vector3(player.position.x, player.position.y + 1, player.position.z);

		if(Vector3.Distance(transform.position, pos) < gravitateRadius) {
			rb2d.AddForce((pos -transform.position).normalized*gravitateForce);
		}

	}
}
