/*
 * Confirmation dialog for buying warehouse chest unlocks with pixel coins. A shop button fills it
 * through setConfirmationInfos, which stores the price, id and calling button. buyUprade then
 * deducts the coins, saves the unlock flag for ids 0 to 3, marks that button as bought and logs
 * the purchase to analytics.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarehouseConfirmation : MonoBehaviour {

	public Image previewImage;
	public Text textDescription;
	public Text textBuyPrice;
	public Button buttonBuy;

	int pricePixelCoins;
	int id;
	WarehouseShopButton prevClickedShopButton;



	public void setConfirmationInfos(Sprite sprite, string text,int price, int id_, WarehouseShopButton prevShopButton) {
		previewImage.sprite = sprite;
		textDescription.text = text;
		textBuyPrice.text = "Buy " + price;
		pricePixelCoins = price;
		id = id_;

		// Buy is enabled only when the saved pixel coins cover the price; an unlocked chest
		// overrides this just below.
		buttonBuy.interactable = SaveKeys.getPixelCoins() >= pricePixelCoins;
		prevClickedShopButton = prevShopButton;

		if (alreadyUnlocked (id_)) {
			textBuyPrice.text = "Bought!";
			buttonBuy.interactable = false;
		}
	}

	/// <summary>
	/// Maps ids 0 to 3 to saved unlock flags; any other id counts as not unlocked.
	/// </summary>
	public bool alreadyUnlocked(int id_) {
		switch (id_) {
		case 0:
			//red chest
			return PFSaveData.instance.getValue<bool> ("BoughtChestRed");
		case 1:
			//green chest
			return PFSaveData.instance.getValue<bool> ("BoughtChestGreen");
		case 2:
			//blue chest
			return PFSaveData.instance.getValue<bool> ("BoughtChestBlue");
		case 3:
			//purple chest
			return PFSaveData.instance.getValue<bool> ("BoughtChestPurple");
		default:
			return false;
		}
	}

	/// <summary>
	/// Uses the price, id and button from the last setConfirmationInfos call; for an id outside 0
	/// to 3 no flag is saved and boxType stays empty.
	/// </summary>
	public void buyUprade() {
		SaveKeys.addPixelCoins (-pricePixelCoins);
		prevClickedShopButton.setPriceText ("Bought!");
		string boxType = string.Empty;
		switch (id) {
		case 0:
			//red chest
			PFSaveData.instance.saveValue<bool> ("BoughtChestRed", true);
			boxType = "RedBox";
			break;
		case 1:
			//green chest
			PFSaveData.instance.saveValue<bool> ("BoughtChestGreen", true);
			boxType = "GreenBox";
			break;
		case 2:
			//blue chest
			PFSaveData.instance.saveValue<bool> ("BoughtChestBlue", true);
			boxType = "BlueBox";
			break;
		case 3:
			//purple chest
			PFSaveData.instance.saveValue<bool> ("BoughtChestPurple", true);
			boxType = "PurpleBox";
			break;
		}

		PluginAnalytics.WareHouseUpgrade (boxType, pricePixelCoins);

		textBuyPrice.text = "Bought!";
		buttonBuy.interactable = false;
	}

}
