using UnityEngine;

public class LittleBuzzsaw : MonoBehaviour {

	public float rotateSpeed;

	// Update is called once per frame
	void Update () {
		// Scaled by frame time, so rotateSpeed is degrees per second whatever the frame rate.
		transform.Rotate(new Vector3(0,0,rotateSpeed * Time.deltaTime));
	}
}
