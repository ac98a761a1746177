/*
 * Shows the wave and kill counters only inside an arena and briefly fades in a notice that enemies
 * gain health. Arena passes a zero-based wave, so index 0 reads "Wave 1".
 */
using UnityEngine;
using System.Collections;

public class ArenaCanvas : MonoBehaviour {

	public UnityEngine.UI.Text waveText;
	public UnityEngine.UI.Text killsText;
	public UnityEngine.UI.Text moreHPText;

	void Start () {
		waveText.gameObject.SetActive(PFGameHandler.instance.isInArena());
		killsText.gameObject.SetActive(PFGameHandler.instance.isInArena());
		killsText.text = "Kills: 0";
		waveText.text = "Wave 1";
		moreHPText.gameObject.SetActive(false);
	}

	public void updateKills(int amount) {
		killsText.text = "Kills: " + amount;
	}

	public void updateWave(int wave) {
		waveText.text = "Wave " + (wave+1);
	}

	public void showMoreHP() {
        StartCoroutine(moreHPRoutine());
	}

    private IEnumerator moreHPRoutine() {
        moreHPText.gameObject.SetActive(true);
        Color c = new Color(1, 1, 1, 0);
        // Fading in at 2 alpha per second takes about half a second, then the text holds for two
        // seconds and fades out just as fast. The assignments after each loop pin alpha at exactly
        // 1 and 0, because frame steps overshoot.
        while (c.a < 1f) {
            c.a += Time.deltaTime * 2;
            moreHPText.color = c;
            yield return null;
        }
        c.a = 1;
        moreHPText.color = c;
        yield return new WaitForSeconds(2);
        while (c.a > 0) {
            c.a -= Time.deltaTime * 2;
            moreHPText.color = c;
            yield return null;
        }
        c.a = 0;
        moreHPText.color = c;
        moreHPText.gameObject.SetActive(false);
    }
}
