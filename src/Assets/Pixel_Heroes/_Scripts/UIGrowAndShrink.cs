/*
 * Pulses a UI element's scale back and forth between minSize and maxSize every frame, at a rate
 * set by growSpeed.
 */
using UnityEngine;

public class UIGrowAndShrink : MonoBehaviour {

	public float minSize = 0.7f;
	public float maxSize = 1.2f;
	public float growSpeed = 1f;

	private RectTransform rectT;


	private bool amGrowen;

	private float currentSize;
	// Use this for initialization
	void Start () {

		rectT = GetComponent<RectTransform> ();
	}

	void Update() {

		if (amGrowen) {
			// Lerps toward a target 0.3 beyond the limit so the value actually crosses it and
			// flips direction; a lerp aimed at maxSize itself would only approach it.
			currentSize = Mathf.Lerp (currentSize, maxSize + 0.3f, Time.deltaTime * growSpeed);
			if (currentSize > maxSize) {
				amGrowen = false;
			}
		} else {
			currentSize = Mathf.Lerp (currentSize, minSize - 0.3f, Time.deltaTime * growSpeed);
			if (currentSize < minSize) {
				amGrowen = true;
			}
		}

		rectT.localScale = Vector3.one * currentSize;
	}
}
