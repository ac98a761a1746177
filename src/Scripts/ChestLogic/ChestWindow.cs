/*
 * Shows the chest and key counts and opens a normal chest. The chest count comes from SaveKeys,
 * and the key count is the length of the saved "chestKeySeeds" list. updateChestCount refreshes
 * the labels, the chest image, the info panel, the indicator and the key button on enable and
 * after each roll. A roll picks its modification first, then lets Rollbar animate toward it and
 * consumes one chest.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ChestWindow : MonoBehaviour {
    public Text textAmountNormalChest;
    public ImageZoomInOut normalChest;

    public Text textAmountKeys;
    public GameObject infoGetMore;
    public Button openFree;
    public Button openKey;

    public WindowItemCompare itemCompareWindow;

    public ChestIndicator chestIndicator;
    public Rollbar rollbar;

    void OnEnable() {
        updateChestCount();
    }

    public void updateChestCount() {
        int amountKeys = getAmountKeys();
        int amountChest = SaveKeys.getAmountChests();
        textAmountNormalChest.text = SaveKeys.getAmountChests() + "x";
        textAmountKeys.text = amountKeys + "";
        normalChest.enabled = amountChest > 0;

        infoGetMore.SetActive(amountChest <= 0);
        chestIndicator.gameObject.SetActive(amountChest > 0);

        openKey.interactable = amountChest > 0;
    }

    int getAmountKeys() {
        // A missing list counts as zero keys.
        List<int> keySeeds = PFSaveData.instance.getValue<List<int>>("chestKeySeeds");
        if (keySeeds == null)
            return 0;
        return keySeeds.Count();
    }

    public void openChestWithKey() {
        // With no keys, the button opens the key shop animation instead of rolling.
        if (getAmountKeys() > 0) {
            PluginAnalytics.KeyChestUsed();
            rollNormalChest();
        } else {
            GetComponent<AnimatorReference>().triggerAnimator("TriggerKeyShop");
            PluginAnalytics.KeyShopOpened();
        }
    }


    public void rollNormalChest() {

		if (SaveKeys.getAmountChests() <= 0)
			return;
        // The result is decided here, before any animation; Rollbar only displays it. When no
        // chest is stored, the method returns before any of this runs.
        ItemContainer.Modification mod = MainUIHandler.instance.itemContainer.getRandomModification(true, MainUIHandler.instance.itemContainer.getCurrentKey(true));

        GetComponent<AnimatorReference>().triggerAnimator("TriggerRoll");
        StartCoroutine(rollbar.startRollingModification(mod, false));

        SaveKeys.addChest(-1);
        updateChestCount();
    }
}
