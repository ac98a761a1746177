/*
 * Writes the current global difficulty into a text label once, when the component starts. Later
 * difficulty changes are not picked up here.
 */
using UnityEngine;
using UnityEngine.UI;

public class HardmodeButtonDifficultyUpdater : MonoBehaviour {

    public Text textDiff;

	// Use this for initialization
	void Start () {
        textDiff.text = string.Empty + PFGameHandler.instance.globalDifficulty;
	}

}
