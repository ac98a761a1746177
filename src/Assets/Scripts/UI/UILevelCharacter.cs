/*
 * Runs the character upgrade panel, which sells one level of health, resistance or physique for
 * pixel coins. updateCharacterLevels loads the PlayerLevels of the character selected in
 * PFGameHandler and sets each buy button through setupButton. levelUp charges the price, raises
 * one stat, reports it to analytics and saves. It then calls updateCharacterLevels so the labels
 * and prices match the new level.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevelCharacter : MonoBehaviour {
	
	public Button buttonBuyHealth, buttonBuyResistance, buttonBuyPhysique;
	public Text txtHitpoints, txtResistance, txtPhysique;

	public void updateCharacterLevels(){
		PlayerLevels levels = PFGameHandler.instance.currentSelectedCharacter.GetComponent<PlayerLevels>();
        UnlockRequirement u = PFGameHandler.instance.currentSelectedCharacter.GetComponent<UnlockRequirement>();
        bool unlocked = true;
        // A character without an UnlockRequirement counts as unlocked; a locked one shows "?" for
        // every stat and "???" on every button.
        if (u) unlocked = u.isUnlocked();
        levels.loadPlayerLevels();
		setupButton(buttonBuyHealth, levels.getPriceHealth(), levels.isMaxHealth(), unlocked);
		setupButton(buttonBuyPhysique, levels.getPricePhysique(), levels.isMaxPhysique(), unlocked);
		setupButton(buttonBuyResistance, levels.getPriceResistance(), levels.isMaxResistance(), unlocked);
		txtHitpoints.text = unlocked ? "" + levels.levelHealth : "?";
		// Resistance is shown doubled as a percentage, so a resistance of 5 reads "10%".
		txtResistance.text = unlocked ? ""+levels.resistance*2+"%" : "?";
		txtPhysique.text = unlocked ? "" + levels.levelPhysique : "?";
	}

	public void setupButton(Button b, int price, bool max, bool unlocked){
		b.transform.GetChild(0).GetComponent<Text> ().text = unlocked ? max ? "Max Level" : "Level up: " + price + "#" : "???";
		// levelUp does no coin or max-level check of its own, so it depends on this flag keeping
		// the button unclickable in those cases.
		b.interactable = !max && SaveKeys.getPixelCoins() >= price && unlocked;
	}

	public void levelUp(int id){
		PlayerLevels levels = PFGameHandler.instance.currentSelectedCharacter.GetComponent<PlayerLevels>();
		string statName = string.Empty;
		int newValue = 0;
		int purchasePrice = 0;
		switch(id){
		case 0:
			SaveKeys.addPixelCoins(-levels.getPriceHealth());
			// The price is read after charging but before the stat rises, so it is the same amount
			// that was taken.
			purchasePrice = levels.getPriceHealth();
			levels.levelHealth++;
			statName = "Health";
			newValue = levels.levelHealth;
			break;
		case 1:
			SaveKeys.addPixelCoins(-levels.getPriceResistance());
			purchasePrice = levels.getPriceResistance();
			levels.resistance++;
			statName = "Resistance";
			newValue = levels.resistance;
			break;
		case 2:
			SaveKeys.addPixelCoins(-levels.getPricePhysique());
			purchasePrice = levels.getPricePhysique();
			levels.levelPhysique++;
			statName = "Physique";
			newValue = levels.levelPhysique;
			break;
		}
		PluginAnalytics.CharacterUpgrade (SaveKeys.getCurrentCharacterID (), statName, newValue, purchasePrice);
		// Saving comes before the refresh because updateCharacterLevels calls loadPlayerLevels
		// before it reads the levels.
		levels.savePlayerLevels();
		updateCharacterLevels ();
	}
}
