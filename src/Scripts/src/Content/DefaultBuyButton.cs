/*
 * Shop entry for an upgrade whose level is stored in save data under saveString. It shows the name
 * and the next level, and hands itself to a DefaultBuyConfirmWindow, which reads the prices and
 * level back through the public methods here and calls setItemLevel after a purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefaultBuyButton : MonoBehaviour {

	[Header("General")]
	public string saveString;
	public int itemPriceCash;
	public int itemPricePixelCoins;
	public bool levelable;
	public float priceIncreaseMultiplier;
	public int maxLevel;
	public bool isDefaultEnabled;

	[Header("Infos aufm Button")]
	public string buttonDescString;
	[TextArea(1,2)]
	public string buttonBigDescString;
	public Sprite buttonSprite;

	[Header("Button Stuff")]
	public Text buttonTextDesc;
	public Image buttonImage;
	public Text buttonTextLevelInfo;
	public DefaultBuyConfirmWindow confirmWindow;

	void OnEnable(){
		setButtonDescString ();
		buttonImage.sprite = buttonSprite;


		if (isDefaultEnabled) {
			onButtonPress();
		}
	}

	public bool isMaxLevel(){
		// An item is at max once its stored level reaches maxLevel, so maxLevel 3 allows buying
		// levels 1 to 3.
		return getItemLevel () >= maxLevel;
	}

	public void setButtonDescString(){
		string nameString = buttonDescString;
		// Shows the level that would be bought next, one above the stored level.
		buttonTextLevelInfo.text = levelable? "Lvl. "+(getItemLevel()+1):string.Empty;
		buttonTextDesc.text = nameString;
	}
	
	public void onButtonPress(){
		confirmWindow.applyValues (this);
	}

	public int getItemPrice(int currency){
		// Price grows geometrically with level and is truncated: multiplier 1.5 at level 2 on a
		// base of 100 gives 225.
		return (int)(Mathf.Pow (priceIncreaseMultiplier, getItemLevel ()) * currency);
	}
	
	public int getItemLevel(){
		return PFSaveData.instance.getValue<int> (saveString);
	}

	public void setItemLevel(int lvl){
		PFSaveData.instance.saveValue(saveString, lvl);
	}
	
}
