/*
 * Keeps the camera 0.6 units above the Player-tagged object at z -1 and offers a short random
 * shake.
 */
using UnityEngine;
using System.Collections;

public class CameraFollow : MonoBehaviour {

	public Transform target;

	void Start() {
		target = GameObject.FindGameObjectWithTag("Player").transform;
	}

	void Update() {
		if(target) {
			float x = target.position.x;
			float y = target.position.y;

			transform.position = new Vector3(x, y+0.6f, -1);
		}
	}

	public void shakeCamera(float power, float duration, float powerDecay) {
		StartCoroutine(shakeCam(power, duration, powerDecay));
	}
		
	public void shakeCamera(float power, float duration) {
		StartCoroutine(shakeCam(power, duration, 0.8f));
	}

	IEnumerator shakeCam(float power, float duration, float powerDecay) {
		while(duration > 0f) {
			duration -= Time.deltaTime;
			// Offsets are added after Update has placed the camera, so the shake shows as jitter
			// around the target. Power shrinks each frame, for example 0.1 and then 0.08 with the
			// default decay of 0.8.
			Vector2 shakePos = Random.insideUnitCircle * power;
			transform.position += new Vector3(shakePos.x, shakePos.y, 0);
			power *= powerDecay;
			yield return null;
		}
	}
}
