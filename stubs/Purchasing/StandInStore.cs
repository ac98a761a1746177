// Stand-in for the billing service behind Unity IAP (the Google Play store), not a Unity type: billing answers unpaid,
// so every purchase fails with PurchaseFailureReason.PaymentDeclined (ProductUnavailable for a product the game did not
// register). Only a test's own call StandInStore.PayNextPurchase(productId) lets the next purchase of that product
// succeed: the product then gets a receipt in Unity IAP's Google Play form
// ({"Store":"GooglePlay","TransactionID":...,"Payload":"{\"json\":...,\"signature\":\"\"}"}, no signature: no key here)
// and the listener's ProcessPurchase is called. StandInStore.Reset() forgets such a pending paid purchase. The store has no
// price list: localizedPrice is 0. Answers come at once.
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
	public class StandInStore : IStoreController, IExtensionProvider
	{
		static readonly List<string> paidPurchases = new List<string>();
		static int orders;

		IStoreListener listener;

		public ProductCollection products { get; private set; }

		internal StandInStore(IStoreListener listener)
		{
			this.listener = listener;
			products = new ProductCollection();
		}

		public static void PayNextPurchase(string productId)
		{
			paidPurchases.Add(productId);
		}

		public static void Reset()
		{
			paidPurchases.Clear();
		}

		public void InitiatePurchase(Product product)
		{
			if (product == null || !products.all.Contains(product) || !product.availableToPurchase) {
				listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
				return;
			}
			if (!paidPurchases.Remove(product.definition.id)) {
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			orders++;
			string orderId = "STANDIN." + orders;
			string json = JsonSerializer.Serialize(new Dictionary<string, object> {
				{ "orderId", orderId }, { "productId", product.definition.id }, { "purchaseState", 0 }
			});
			string payload = JsonSerializer.Serialize(new Dictionary<string, string> { { "json", json }, { "signature", "" } });
			product.receipt = JsonSerializer.Serialize(new Dictionary<string, string> {
				{ "Store", "GooglePlay" }, { "TransactionID", orderId }, { "Payload", payload }
			});
			listener.ProcessPurchase(new PurchaseEventArgs(product));
		}
	}
}
