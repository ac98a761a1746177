/*
 * Fills the arena selection panel for a chosen ArenaInfo and prepares the run. It adds a fresh
 * ArenaInfo component to PFGameHandler's object, copies the chosen arena's ID, name and rewards
 * into it, and makes it the current arena. The scene's Arena later writes wave, kills and cash
 * into that copy. The three unlock buttons get the chosen info and its rewards.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArenaInfoHandler : MonoBehaviour {

	public Text arenaName;
	public Text maxWave;
	public ArenaUnlockButton unlockButton1;
	public ArenaUnlockButton unlockButton2;
	public ArenaUnlockButton unlockButton3;
	public Text buttonTextPayArena;
    public Button playArenaButton;
	public AnimatorReference referencePlayButton;
	public Button buttonPlayArenaPrice;

	public void updateArenaInfos(ArenaInfo info) {
		PFGameHandler.instance.currentWorld = info.worldID;

		// Each call adds another component; worldID goes to currentWorld above instead, and the
		// run counters start at their defaults.
		ArenaInfo tmpInfo = PFGameHandler.instance.gameObject.AddComponent<ArenaInfo>();
        tmpInfo.ID = info.ID;
        tmpInfo.arenaName = info.arenaName;
        tmpInfo.unlock1 = info.unlock1;
        tmpInfo.unlock2 = info.unlock2;
        tmpInfo.unlock3 = info.unlock3;
        
        PFGameHandler.instance.currentArena = tmpInfo;
        arenaName.text = info.arenaName;
        maxWave.text = "Wave Record: " + info.getMaxReachedWave();
        
		unlockButton1.setButtonInfos(info, info.unlock1);
		unlockButton2.setButtonInfos(info, info.unlock2);
		unlockButton3.setButtonInfos(info, info.unlock3);
	}

	public void clickPlayButton() {
		if(referencePlayButton.transform.GetChild(0).gameObject.activeSelf) {
			referencePlayButton.triggerAnimator("TriggerArenaLoadout");
		} else {
			referencePlayButton.triggerAnimator("TriggerArenaLoadout");
		}
	}
}
