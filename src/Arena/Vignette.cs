/*
 * Flashes a full-screen damage tint each time the player's Hitpoints raises HitEvent, then fades
 * it out over several frames and gives the main camera a small shake. The subscription waits in a
 * coroutine until PFGameHandler has a player Hitpoints, and OnDisable removes it again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Vignette : MonoBehaviour {
	
	public Image vignetteImage;
	public Color vignetteColor;

	private Hitpoints playerHP;
	private float alpha;

	public void OnEnable() {
		StartCoroutine(enableVignette());
	}

	/// <summary>
	/// Polls once per frame because playerHP may not exist yet when this object is enabled.
	/// </summary>
	IEnumerator enableVignette() {
		while(!PFGameHandler.instance.playerHP) {
			yield return null;
		}
		PFGameHandler.instance.playerHP.HitEvent += damagePlayer;
	}

	public void OnDisable() {
		if(PFGameHandler.instance && PFGameHandler.instance.playerHP != null) {
			PFGameHandler.instance.playerHP.HitEvent -= damagePlayer;
		}
	}

	public void damagePlayer(object source, HitpointsEventArgs args) {
		// Stopping the running fade first lets a new hit restart alpha at 1, so two fades never
		// write the color at once.
		StopAllCoroutines();
		vignetteImage.enabled = true;
		StartCoroutine(routine());
		Camera.main.GetComponent<CameraFollow>().shakeCamera(0.1f, 0.1f);
	}

	IEnumerator routine() {
		alpha = 1;
		while(alpha > 0.1f) {
			// At 60 fps each frame keeps about 95% of alpha (1 - 3/60), so falling from 1 to 0.1
			// takes roughly 45 frames, and the rest is then snapped to zero.
			alpha = Mathf.Lerp(alpha, 0, Time.deltaTime*3f);
			vignetteColor.a = alpha;
			vignetteImage.color = vignetteColor;
			yield return null;
		}
		vignetteColor.a = 0f;
		vignetteImage.color = vignetteColor;
		vignetteImage.enabled = false;
	}
}
