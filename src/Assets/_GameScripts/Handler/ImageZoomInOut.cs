/*
 * While enabled, pulses the uniform scale between minSize and maxSize along a cosine of time.
 * Enabling and disabling both reset the scale to one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class ImageZoomInOut : MonoBehaviour
{
	public float maxSize;
	public float minSize;
	public float speed;


	void OnEnable()
    {
		transform.localScale = Vector3.one;
		StartCoroutine(zoomInOut());
	}

	void OnDisable()
    {
		StopAllCoroutines();
		transform.localScale = Vector3.one;
	}

	IEnumerator zoomInOut()
    {
		float size = minSize;
		while(true)
        {
			// (cos + 1) * 0.5 maps the cosine to 0..1, so cos = 1 gives maxSize and cos = -1 gives
			// minSize; speed is in radians per second.
			size = minSize + (Mathf.Cos(Time.time * speed) + 1f) * 0.5f * (maxSize - minSize);
			transform.localScale = Vector3.one * size;
			yield return null;
		}
	}
}
