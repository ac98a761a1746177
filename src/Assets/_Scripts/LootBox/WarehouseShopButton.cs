/*
 * Shop entry for one warehouse unlock: pressing it fills the confirmation dialog with its image,
 * description, price and id, and its price label reads Bought! once that id is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarehouseShopButton : MonoBehaviour {

	public WarehouseConfirmation confirmation;
	public Image itemImage;
	public Text txtPrice;
	[TextArea(3,10)]
	public string itemDescription;
	public int itemPrice;
	public int id;

	public void onButtonPress() {
		confirmation.setConfirmationInfos (itemImage.sprite, itemDescription, itemPrice, id, this);
	}

	void OnEnable() {
		setPriceText (itemPrice.ToString());
	}

	public void setPriceText(string price) {
		if (confirmation.alreadyUnlocked (id))
			txtPrice.text = "Bought!";
		else
			txtPrice.text = price;
	}
}
