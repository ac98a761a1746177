/*
 * Sells two store products through Unity IAP. InitializePurchasing registers them, and the store
 * controller arrives later in OnInitialized. BuyConsumable only starts a purchase once that
 * controller is set and the product is available to buy. ProcessPurchase then grants the rewards,
 * writes the save to disk, shows a thank-you popup and reports the purchase to analytics.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class PluginInAppPurchase : MonoBehaviour, IStoreListener
{
	public static string productPixelCoins100 = "100pc";
	public static string productRemoveAdsDeal = "removeadsdeal";

	private IStoreController storeController;

	public void InitializePurchasing() {
		// A call after a successful initialisation does nothing. While initialisation is still
		// pending or after it failed, storeController is null, so UnityPurchasing.Initialize runs
		// again.
		if (storeController != null)
			return;

		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct(productPixelCoins100, ProductType.Consumable);
		builder.AddProduct(productRemoveAdsDeal, ProductType.Consumable);
		UnityPurchasing.Initialize(this, builder);
	}

	public void BuyConsumable(string productId) {
		if (storeController == null) {
			MainUIHandler.instance.showPopup(2f, "The store is not available! Please try again later!");
			return;
		}

		Product product = storeController.products.WithID(productId);
		if (product == null || !product.availableToPurchase) {
			MainUIHandler.instance.showPopup(2f, "This offer is not available!");
			return;
		}
		storeController.InitiatePurchase(product);
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		storeController = controller;
	}

	public void OnInitializeFailed(InitializationFailureReason error) {
		Debug.Log("IAP initialization failed: " + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		Product product = args.purchasedProduct;
		string id = product.definition.id;
		// The price is in hundredths of the local currency, truncated: a localized price of 0.99
		// gives 99.
		int price = (int)(product.metadata.localizedPrice * 100);

		if (id == productPixelCoins100) {
			SaveKeys.addPixelCoins(100);
			PluginAnalytics.PixelCoinsBought(price, product.receipt, id, true, 100);
		} else if (id == productRemoveAdsDeal) {
			SaveKeys.addPixelCoins(500);
			MainUIHandler.instance.itemContainer.addRandomKeys(3);
			SaveKeys.addChest(3);
			PluginAnalytics.RemoveAdsDeal(price, product.receipt, id, true);
		}
		// The rewards are written to disk before the purchase is returned as Complete. An id that
		// matches neither product grants nothing but still gets the popup and is completed.
		PFSaveData.instance.writeDataToDisk();
		MainUIHandler.instance.showPopup(2f, "Thank you for your purchase!");

		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason) {
		MainUIHandler.instance.showPopup(2f, "Purchase failed: " + reason);
	}
}
