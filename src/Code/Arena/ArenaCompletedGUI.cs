/*
 * Fills the end-of-arena screen from PFGameHandler's current ArenaInfo, saves a new wave record,
 * and reports the result to leaderboards and analytics. It also grants rewards whose wave was
 * passed for the first time. These are queued and handled one per call of checkUnlockQueue, which
 * plays the unlock animation, applies the reward and drops it from the queue.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ArenaCompletedGUI : MonoBehaviour {

	// main window
	[Header("Main Window")]
	public Text textWaveReached;
	public Text textOldRecord;
	public Text textKills;
    public Text cashEarned;
	public AnimatorReference animReference;

	// you unlocked screen
	[Header("You Unlocked Screen")]
	public GameObject yusWindowObject;
	public Text yusItemName;
	public Image yusImage;
	public Text yusDesc;

	private List<ArenaInfo.Unlock> unlockQueue = new List<ArenaInfo.Unlock>();

	public void applyCompleteInfos () {
        ArenaInfo info = PFGameHandler.instance.currentArena;
        int maxWave = info.getMaxReachedWave();
        int newWave = info.currenWave;

        // maxWave is read before saving, so it still holds the old record for the text and the
        // reward checks below.
        if (newWave > maxWave) {
            info.saveArenaInfos();
        }

        textWaveReached.text = "Wave reached: " + newWave;
        textOldRecord.text = "Old record: " + maxWave;
        cashEarned.text = "Cash Earned: " + info.cashEarned + "$";
        textKills.text = "Kills: " + info.currentKills;
        
		if(info.arenaName == "Desert Arena") {
			PluginGplay.UpdateLeaderboard(PluginGplay.leaderBoardDesertArena, newWave);
		} else if(info.arenaName == "Pixel Arena") {
			PluginGplay.UpdateLeaderboard(PluginGplay.leaderBoardPixelArena, newWave);
		}
		// The arena name is passed with its spaces removed.
		PluginAnalytics.CompleteArena(info.arenaName.Replace(" ", string.Empty), info.cashEarned);

        if(shouldNowUnlock(info.unlock1, newWave, maxWave)) {
			unlockQueue.Add(info.unlock1);
		}
		if(shouldNowUnlock(info.unlock2, newWave, maxWave)) {
			unlockQueue.Add(info.unlock2);
		}
		if(shouldNowUnlock(info.unlock3, newWave, maxWave)) {
			unlockQueue.Add(info.unlock3);
		}

        // Only the first queued reward is shown here; each later call of checkUnlockQueue shows
        // the next one.
        checkUnlockQueue();
	}

	public void checkUnlockQueue() {
        if (unlockQueue.Count >= 1) {
            ArenaInfo.Unlock u = unlockQueue[0];
			animReference.triggerAnimator("TriggerYouUnlockedScreen");
			yusItemName.text = u.textDesc;
			yusImage.sprite = u.previewSprite;
			u.doUnlock();
			unlockQueue.RemoveAt(0);
		}
	}

    private bool shouldNowUnlock(ArenaInfo.Unlock unlock, int newRecord, int oldRecord) {
		// Only rewards between the old and new record count: with old 12 and new 25, waveAt 15 and
		// 25 are granted, while 10 and 30 are not.
		return unlock.waveAt <= newRecord && unlock.waveAt > oldRecord;
	}
}
