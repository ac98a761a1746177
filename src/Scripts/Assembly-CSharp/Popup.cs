/*
 * Shows a message popup that fades in at three alpha units per second, stays visible for the given
 * time, fades out and then destroys the popup object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Popup : MonoBehaviour
{
	public GameObject popupi;

	public CanvasGroup canvg;

	public Text text;

	public void showPopup(float time, string message)
	{
		text.text = message;
		popupi.SetActive(true);
		StartCoroutine(popupRoutine(time));
	}

	private IEnumerator popupRoutine(float time)
	{
		canvg.alpha = 0f;
		while (canvg.alpha < 1f)
		{
			canvg.alpha += Time.deltaTime * 3f;
			yield return null;
		}
		canvg.alpha = 1f;
		yield return new WaitForSeconds(time);
		while (canvg.alpha > 0f)
		{
			canvg.alpha -= Time.deltaTime * 3f;
			yield return null;
		}
		// Once destroyed, popupi cannot be shown again by a later showPopup call.
		Object.Destroy(popupi);
	}
}
