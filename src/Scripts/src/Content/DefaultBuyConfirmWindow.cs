/*
 * Confirmation panel for a DefaultBuyButton purchase. applyValues copies the item's texts,
 * computes both prices for the next level and enables each currency button only when it is below
 * max level and affordable. buyItem charges the cached price, reports the purchase, raises the
 * stored level and re-runs applyValues through the button so the panel shows the following tier;
 * applyValues must run first.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class DefaultBuyConfirmWindow : MonoBehaviour {

	[Header("Window Stuff")]
	public Text itemTitle;
	public Text itemBigDesc;
	public Image itemImage;

	public Button buttonBuyCash;
	public Text buttonPriceCash;
	public Button buttonBuyPixelcoins;
	public Text buttonPricePixelcoins;
	private int itemPriceCash;
	private int itemPricePixelcoins;

	private DefaultBuyButton defBButton;
	public void applyValues(DefaultBuyButton b){
		defBButton = b;
		itemTitle.text = b.buttonDescString+" tier "+(b.getItemLevel ()+1);

		itemBigDesc.text = b.buttonBigDescString;
		itemImage.sprite = b.buttonSprite;
		
		bool maxReached = b.isMaxLevel ();

		itemPriceCash = b.getItemPrice (b.itemPriceCash);
		itemPricePixelcoins = b.getItemPrice (b.itemPricePixelCoins);

		// A purchase costing exactly the current balance is allowed.
		buttonBuyCash.interactable = !maxReached && !(itemPriceCash > SaveKeys.getCash());
		buttonBuyPixelcoins.interactable = !maxReached && !(itemPricePixelcoins > SaveKeys.getPixelCoins());

		buttonPriceCash.text = maxReached? "max" : (itemPriceCash +"$");
		buttonPricePixelcoins.text = maxReached? "max" : (itemPricePixelcoins+"#");

		// A currency with a base price of zero or less has its button hidden entirely.
		buttonBuyCash.gameObject.SetActive (b.itemPriceCash > 0);
		buttonBuyPixelcoins.gameObject.SetActive (b.itemPricePixelCoins > 0);
	}

	public void buyItem(bool pixelcoins){
		if (pixelcoins) {
			SaveKeys.addPixelCoins (-itemPricePixelcoins);
			// The reported level is the one being bought, read before the level is raised below.
			PluginAnalytics.ArenaUpgrade(defBButton.buttonDescString.Replace(" ",string.Empty), itemPricePixelcoins, defBButton.getItemLevel()+1, true);
		} else {
			SaveKeys.addCash(-itemPriceCash);
			PluginAnalytics.ArenaUpgrade(defBButton.buttonDescString.Replace(" ",string.Empty), itemPriceCash, defBButton.getItemLevel()+1, false);
		}
		defBButton.setItemLevel (defBButton.getItemLevel () + 1);
		defBButton.setButtonDescString ();
		// Refreshing through the button recomputes prices and affordability for the newly reached
		// level.
		defBButton.onButtonPress ();
	}
}
