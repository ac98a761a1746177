/*
 * Spins the saw at a fixed angular velocity. When xMoveDistance is nonzero, it also patrols
 * horizontally between startPos.x minus and plus that distance, with its y position frozen.
 */
using UnityEngine;
using System.Collections;

public class Saw : MonoBehaviour {

	private Rigidbody2D rb2d;
	public float moveSpeed;
	public float rotationSpeed;
	public float xMoveDistance;
	private Vector3 startPos;
	// Use this for initialization
	void Start () {
		startPos = transform.position;
		rb2d = GetComponent<Rigidbody2D>();
		// Only the magnitude of xMoveDistance matters; its sign is ignored.
		if (Mathf.Abs(xMoveDistance) > 0) {
			StartCoroutine(moveLeftRight());
			GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
		}
		
	}

	private IEnumerator moveLeftRight(){
		float speedo = moveSpeed;
		Vector3 xMoveDistV = new Vector3 (Mathf.Abs(xMoveDistance), 0, 0);
		while (true) {
			rb2d.MovePosition(new Vector2(rb2d.position.x + speedo * (Time.deltaTime), rb2d.position.y));
			// Passing either bound reverses direction and snaps the body onto the bound. With
			// start x 0, distance 3 and speed 2, reaching x 3.04 flips the speed to -2 and sets x
			// back to 3.
			if(rb2d.position.x < startPos.x - xMoveDistV.x){
				speedo *= -1;
				rb2d.position = startPos - xMoveDistV;
			}
			if(rb2d.position.x > startPos.x + xMoveDistV.x){
				speedo *= -1;
				rb2d.position = startPos + xMoveDistV;
			}
			yield return null;
		}

	}
	
	// Update is called once per frame
	void Update () {
		// Reapplied every frame, so any change to the spin caused by collisions lasts at most one
		// frame.
		GetComponent<Rigidbody2D>().angularVelocity = rotationSpeed;
	}
}
