/*
 * Swings the object back and forth around its z axis between rotationStart and rotationEnd, at
 * rotationSpeed degrees per second.
 */
using UnityEngine;

public class ImageRotate : MonoBehaviour
{
	public float rotationStart;
	public float rotationEnd;
	public float rotationSpeed;
	private float rotation;
	private bool direction = false;
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		rotation += rotationSpeed * Time.deltaTime;
		// Passing a bound clamps the angle to it and flips the sign of the speed, so the next
		// frame moves back the other way.
		if (rotation > rotationEnd)
		{
			rotation = rotationEnd;
			rotationSpeed *= -1;
		}
		else if (rotation < rotationStart) {
			rotation = rotationStart;
			rotationSpeed *= -1;
		}
		transform.localEulerAngles = new Vector3(0,0,rotation);
	}
}
