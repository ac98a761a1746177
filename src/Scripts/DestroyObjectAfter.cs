/*
 * Destroys every listed object after the same delay once this script starts.
 */
using UnityEngine;

public class DestroyObjectAfter : MonoBehaviour {
	public float time;
	public GameObject[] objects;
	// Use this for initialization
	void Start () {
		foreach (GameObject obj in objects) {
			Destroy (obj, time);
		}
	}
}
