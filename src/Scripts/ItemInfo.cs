/*
 * Common base for shop items: prices, category, saved level and unlock state. The number of price
 * entries is the maximum level, and prices[level] is the cost of the next level.
 */
using UnityEngine;

public abstract class ItemInfo : MonoBehaviour {

	[System.Serializable]
	public struct Prices {
		public int priceCash;
		public int pricePixelCoins;
	}

	public enum CATEGORY{
		PISTOLS,
		RIFLES,
		HEAVY,
		ITEM,
		PERK,
		CHARACTER
	} 
		
	[Header("Info Base")]
	public bool isSpecialItem;
	public bool forceLevel1;
	public string displayName;
	[TextArea(2,20)]
	public string displayDesc;
	public CATEGORY category;
	public Item linkedItem;

	[Header("Standard Items Specific")]
	public Prices[] prices;
		
	public abstract int getItemPrice(bool pixelCoins);

	public int getMaxLevel(){
		return prices.Length;
	}

	public virtual int getLevel(){
		// forceLevel1 ignores the saved level.
		if (forceLevel1)
			return 1;
		return SaveKeys.getItemLevel (this.linkedItem);
	}

	public bool isMaxLevel(){
		return getLevel () >= getMaxLevel ();
	}

	public bool canBuyWithCash(){
		// Checking max level first keeps prices[getLevel()] in range. With three prices and level
		// 3, this returns false.
		if (isMaxLevel ())
			return false;
		return prices [getLevel ()].priceCash > 0;
	}

	public bool isUnlocked(){
		UnlockRequirement u = GetComponent<UnlockRequirement> ();
		if (u) {
			return u.isUnlocked ();
		}
		// Items without an UnlockRequirement are always unlocked.
		return true;
	}

	public string getUnlockText(){
		UnlockRequirement u = GetComponent<UnlockRequirement> ();
		if (u) {
			return u.getUnlockMessage ();
		}
		return string.Empty;
	}
}
