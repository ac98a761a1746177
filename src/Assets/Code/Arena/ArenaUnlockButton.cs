/*
 * Shows one of an arena's rewards in the menu: the wave it needs, its description and preview, and
 * whether it has been claimed. It counts as claimed when its waveAt is at or below the saved
 * record, so a record of 20 marks a wave-20 reward as claimed. setButtonInfos must run before
 * setArenaUnlockItemInfo, which reads the stored unlock.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArenaUnlockButton : MonoBehaviour {

	public Text textWave;
	public Text textUnlockDesc;
	public Text textUnlockedOrNot;
	public Image imgUnlocked;
	public Image imgItemToUnlock;

	public Text arenaUnlockItemInfoTitle;
	public Text arenaUnlockItemInfoDesc;
	public Image arenaUnlockItemInfoImage;

	public Sprite lockedSprite;
	public Sprite unlockedSprite;

	private ArenaInfo linkedInfo;
	private ArenaInfo.Unlock linkedUnlock;

	public void setButtonInfos(ArenaInfo info, ArenaInfo.Unlock unlock) {
		linkedInfo = info;
		linkedUnlock = unlock;
		textWave.text = "Wave " + unlock.waveAt;
		textUnlockDesc.text = unlock.textDesc;
		imgItemToUnlock.sprite = unlock.previewSprite;

		checkUnlocked();
	}

	public void setArenaUnlockItemInfo() {
		arenaUnlockItemInfoTitle.text = linkedUnlock.textDesc;
		arenaUnlockItemInfoImage.sprite = linkedUnlock.previewSprite;
	}
	
	void checkUnlocked() {
		if(linkedUnlock.waveAt <= linkedInfo.getMaxReachedWave()) {
			imgUnlocked.sprite = unlockedSprite;
			textUnlockedOrNot.text = "Claimed!";
			textUnlockedOrNot.color = Color.green;
		} else {
			imgUnlocked.sprite = lockedSprite;
			textUnlockedOrNot.text = "Not unlocked";
			textUnlockedOrNot.color = Color.red;
		}
	}
}
