/*
 * Rewrites the four options-menu labels from saved settings and the Social sign-in state every 0.7
 * seconds, in a loop started each time the component is enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Contains all the button actions and list of objects that are interactable.
/// </summary>
public class ButtonsOptions : MonoBehaviour
{
	public Text textSound;
	public Text textMusic;
	public Text textPowersave;
	public Text textGooglePlay;

	IEnumerator updateTexts()
	{

		while(true)
		{

			// Sound and music show On when their getter returns false, while powersave shows On
			// when its getter returns true.
			textSound.text = !SaveKeys.getOptionsSound() ? "Sound: On" : "Sound: Off";
			textMusic.text = !SaveKeys.getOptionsMusic() ? "Music: On" : "Music: Off";
			textPowersave.text = SaveKeys.getOptionsPowersave() ? "Powersave mode: On" : "Powersave mode: Off";
			textGooglePlay.text = Social.localUser.authenticated ? "Log out of Google Play" : "Log in to Google Play";
		
			yield return new WaitForSeconds(0.7f);
		}
	}

	void OnEnable()
	{
		StartCoroutine(updateTexts());
	}
}
