/*
 * Shows the player's cash and pixel coins from PFSaveData, refreshing them every 0.3 seconds while
 * enabled. InvokeRepeating counts scaled time, so OnEnable sets timeScale to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopInitializer : MonoBehaviour
{
	public Text textCash;

	public Text textPixelCoins;

	private void OnEnable()
	{
		InvokeRepeating("RefreshCashValues", 0f, 0.3f);
		Time.timeScale = 1f;
	}

	private void OnDisable()
	{
		CancelInvoke("RefreshCashValues");
	}

	public void RefreshCashValues()
	{
		textCash.text = PFSaveData.instance.getValue<int>("playerCash") + "$";
		textPixelCoins.text = PFSaveData.instance.getValue<int>("pixelCoins") + string.Empty;
	}
}
