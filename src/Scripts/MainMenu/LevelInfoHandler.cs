/*
 * Fills the level detail panel for a chosen LevelInfo and makes it the game's current level and
 * world, which a later play action uses. It lists the three objectives with their cash rewards and
 * shows an unlock preview only for levels that carry an unlock save key.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelInfoHandler : UIBase {
    public Sprite checkmarkOn;
    public Sprite checkmarkOff;

    public Text mainObjective;
    public Text cashMainObjective;
    public Text sideObjective1;
    public Text cashSideObjective1;
    public Text sideObjective2;
    public Text cashSideObjective2;
    public Text levelName;

    public GameObject lockedMessage;

    public Button buttonPlay;

    public Image thisLevelUnlocksImg;
    public GameObject thisLevelUnlocksWindow;

	public void updateLevelInfos(LevelInfo info)
	{
        // Both the world and the level are set before any display work, so they change even though
        // the panel only displays data.
        PFGameHandler.instance.currentWorld = info.worldID;

        gameObject.SetActive(true);
        //Update Name und Play Button als interactable
        PFGameHandler.instance.currentLevel = info;

        // With the main UI's money flag set, a locked level shows both the play button and the
        // locked message.
        this.buttonPlay.gameObject.SetActive(info.unlocked || MainUIHandler.instance.HACK_GANZ_VIEL_GELD);
        this.lockedMessage.gameObject.SetActive(!info.unlocked);
        this.levelName.text = info.ingameLevelName;

        // Uses the inherited star slots to show the saved star count.
        this.setStarImages(info.getStars());
		
        //Objective Checkmarks und Objectivetexte aktuallisieren
        this.mainObjective.text = info.mainObjective.getDisplayName();
        this.sideObjective1.text = info.sideObjective1.getDisplayName();
        this.sideObjective2.text = info.sideObjective2.getDisplayName();
        // A reward of 250 is shown as "250$".
        this.cashMainObjective.text = info.mainObjective.Reward + "$";
        this.cashSideObjective1.text = info.sideObjective1.Reward + "$";
        this.cashSideObjective2.text = info.sideObjective2.Reward + "$";

        // Reset first, so a preview from the previously shown level does not linger.
        this.thisLevelUnlocksWindow.SetActive(false);
        if (info.saveStringUnlock != null && info.saveStringUnlock != string.Empty)
        {
            this.thisLevelUnlocksWindow.SetActive(true);
            this.thisLevelUnlocksImg.sprite = info.spriteFromUnlock;
        }
    }
}
