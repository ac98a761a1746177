/*
 * Keeps a single plugin manager alive across scene loads. A second copy destroys its own object in
 * Awake. Only the instance that was kept initialises the services in Start: Google Play (logging
 * in unless autologin is disabled in the save), then Facebook, then Vungle, then in-app
 * purchasing.
 */
using UnityEngine;

[RequireComponent(typeof(PluginInAppPurchase))]
public class PFPluginManager : MonoBehaviour
{
	public static PFPluginManager instance;

	public PluginGplay pluginGplay;
	public PluginFacebook pluginFacebook;
	public string vungleAppID = "000000000000000000000000";

	void Awake() {
		if (instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start() {
		if (instance != this) {
			return;
		}
		pluginGplay.Init();
		if (!SaveKeys.getAutologinDisabled()) {
			pluginGplay.Login();
		}
		pluginFacebook.Init();
		Vungle.init(vungleAppID);
		GetComponent<PluginInAppPurchase>().InitializePurchasing();
	}
}
