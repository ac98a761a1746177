/*
 * Shows the chest indicator only while saved chests exist, along with a first-visit marker until
 * the player clicks it. That click is saved and reported to analytics.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestIndicator : MonoBehaviour {

    public GameObject neverClickedObj;

    void Start()
    {
        // When the chest count is zero, the whole indicator object, including this script, is
        // deactivated.
        gameObject.SetActive(SaveKeys.getAmountChests() > 0);
        neverClickedObj.SetActive(!PFSaveData.instance.getValue<bool>("chestIndicatorHasClicked"));
    }

    public void setHasClicked()
    {
        Open();
        PFSaveData.instance.saveValue<bool>("chestIndicatorHasClicked", true);
        neverClickedObj.SetActive(false);
    }

    public void Open()
    {
        PluginAnalytics.ChestWindowOpened();
    }

}
