/*
 * Handles Unity IAP purchase callbacks. Fulfill adds 100 pixel coins for the product id "100pc"
 * and prints a failure for any other id. FulfillFail only prints, and a null product is ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Purchasing;

public class IAPHandler : MonoBehaviour {
	private static Dictionary<string, int> NotEnoughSpace;

	private static Dictionary<string, int> InvalidPayload;

	public void Fulfill(Product product){
		if (product != null) {
			switch (product.definition.id) {
			case "100pc":
				SaveKeys.addPixelCoins (100);
				break;
			default:
				print ("Purchase failed!");
				break;
			}
		}
	}

	public void FulfillFail(Product product, PurchaseFailureReason reason){
		if (product != null) {
			switch (product.definition.id) {
			default:
				print ("Purchase failed!");
				break;
			}
		}
	}
}
