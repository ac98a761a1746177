// The game's named save entries, over PFSaveData.
public static class SaveKeys {

	public static int getCash(){
		return PFSaveData.instance.getValue<int> ("playerCash");
	}

	/// <summary>
	/// This reads the current value and saves the sum under the same key. Nothing here calls
	/// writeDataToDisk, which is why ProcessPurchase calls it after adding coins and chests.
	/// </summary>
	public static void addCash(int amount){
		PFSaveData.instance.saveValue<int> ("playerCash", getCash () + amount);
	}

	public static int getPixelCoins(){
		return PFSaveData.instance.getValue<int> ("pixelCoins");
	}

	/// <summary>
	/// ProcessPurchase adds 100 here for the coin pack and 500 for the remove-ads deal.
	/// </summary>
	public static void addPixelCoins(int amount){
		PFSaveData.instance.saveValue<int> ("pixelCoins", getPixelCoins () + amount);
	}

	public static int getAmountChests(){
		return PFSaveData.instance.getValue<int> ("amountChests");
	}

	public static void addChest(int amount){
		PFSaveData.instance.saveValue<int> ("amountChests", getAmountChests () + amount);
	}

	// items are saved by identifier, so a weapon's clone and its prefab share one entry
	public static int getItemLevel(Item item){
		// A null item reads as level 0, and saving for it does nothing, so callers need no null
		// check of their own.
		if (item == null)
			return 0;
		return PFSaveData.instance.getValue<int> ("itemLevel_" + item.identifier);
	}

	public static void saveItemLevel(Item item, int level){
		if (item == null)
			return;
		PFSaveData.instance.saveValue<int> ("itemLevel_" + item.identifier, level);
	}

	/// <summary>
	/// Ammo uses its own "itemAmmo_" key per identifier and the same null handling as the level.
	/// </summary>
	public static int getItemAmmo(Item item){
		if (item == null)
			return 0;
		return PFSaveData.instance.getValue<int> ("itemAmmo_" + item.identifier);
	}

	public static void saveItemAmmo(Item item, int ammo){
		if (item == null)
			return;
		PFSaveData.instance.saveValue<int> ("itemAmmo_" + item.identifier, ammo);
	}

	public static int getCurrentCharacterID(){
		return PFSaveData.instance.getValue<int> ("currentCharacterID");
	}

	public static void saveCurrentCharacterID(int id){
		PFSaveData.instance.saveValue<int> ("currentCharacterID", id);
	}

	// true = sound off
	public static bool getOptionsSound(){
		return PFSaveData.instance.getValue<bool> ("optionsSoundOff");
	}

	public static void setOptionsSound(bool soundOff){
		PFSaveData.instance.saveValue<bool> ("optionsSoundOff", soundOff);
	}

	// true = music off
	public static bool getOptionsMusic(){
		return PFSaveData.instance.getValue<bool> ("optionsMusicOff");
	}

	public static void setOptionsMusic(bool musicOff){
		PFSaveData.instance.saveValue<bool> ("optionsMusicOff", musicOff);
	}

	// true = powersave on
	public static bool getOptionsPowersave(){
		return PFSaveData.instance.getValue<bool> ("optionsPowersave");
	}

	public static void setOptionsPowersave(bool powersave){
		PFSaveData.instance.saveValue<bool> ("optionsPowersave", powersave);
	}

	/// <summary>
	/// PFPluginManager.Start reads this. When it is true, Google Play is still initialised, but no
	/// login is attempted.
	/// </summary>
	public static bool getAutologinDisabled(){
		return PFSaveData.instance.getValue<bool> ("autologinDisabled");
	}

	public static void setAutologinDisabled(bool disabled){
		PFSaveData.instance.saveValue<bool> ("autologinDisabled", disabled);
	}
}
