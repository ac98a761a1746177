/*
 * Character shop entry that prices each upgrade by the item's saved level and is free once that
 * level reaches the end of the prices table.
 */
using UnityEngine;

public class UIItemCharacter : ItemInfo
{
    [Header("Character Specific")]
	public int characterID;
	public GameObject linkedCharacter;

	public override int getItemPrice(bool pixelCoins){
		int level = SaveKeys.getItemLevel (this.linkedItem);
		// Levels past the last entry cost nothing. For example, with three prices, level 3 returns
		// 0.
		if (level >= prices.Length)
			return 0;
		return pixelCoins ? prices [level].pricePixelCoins : prices [level].priceCash;
	}
}
