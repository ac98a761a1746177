/*
 * Each frame, turns the object so its local right axis points along the direction of its
 * Rigidbody2D velocity.
 */
using UnityEngine;
[RequireComponent(typeof(Rigidbody2D))]
public class RoteteInMoveDirection : MonoBehaviour
{
	private Rigidbody2D rb2d;
	private void Awake()
	{
		rb2d = GetComponent<Rigidbody2D>();
	}
	private void Update()
	{
		transform.right = rb2d.velocity.normalized;
	}
}
