/*
 * Shows the deal indicator only when the player has not opted out and has at least 33 total kills.
 * Opting out is saved and reported to analytics.
 */
using UnityEngine;
using UnityEngine.UI;

public class DealIndicator : MonoBehaviour
{
    public GameObject dealIndicator;

    void Start()
    {
        bool show = !PFSaveData.instance.getValue<bool>("dontShowAgainDeal");
        // Too few kills hides the indicator even without an opt-out. For example, 32 kills hides
        // it and 33 shows it.
        if (PFGameHandler.instance.statistikObject.totalEnemiesKilled < 33)
        {
            show = false;
        }
        dealIndicator.SetActive(show);
    }

    public void DontShowAgain()
    {
        PFSaveData.instance.saveValue<bool>("dontShowAgainDeal", true);
        PluginAnalytics.DealWindowDontShowAgain();
        dealIndicator.SetActive(false);
    }

    public void AnalyticsTrigger()
    {
        PluginAnalytics.DealWindowOpened();
    }
}
