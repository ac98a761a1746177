/*
 * Item with one price per level, charged by the saved level.
 */
using UnityEngine;

public class ItemInfoSingle : ItemInfo {
	private int currentLevel;
		
	public int getCurrentLevel(){
		// Refreshes the cached level from save data on every call.
		currentLevel = SaveKeys.getItemLevel (this.linkedItem);
		return currentLevel;
	}

	public override int getItemPrice(bool pixelCoins){
		if (getCurrentLevel () >= prices.Length)
			return 0;
		if (pixelCoins) {
			return prices [getCurrentLevel ()].pricePixelCoins;
		}
		return prices[getCurrentLevel()].priceCash;
	}
}
