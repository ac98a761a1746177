/*
 * Drives the warehouse entry button on a 12-hour cooldown counted from the saved warehouseTime. A
 * coroutine refreshes the countdown every second and enables entry once the cooldown has passed. A
 * completed Vungle ad moves the saved time back two hours, and the reduce-time button shows while
 * fewer than three reductions were used. applyStartInfos saves the current loadout, swaps in fixed
 * weapons and an item, and restarts the cooldown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class WarehouseStartInfos : MonoBehaviour {

    public Weapon primaryWeapon;
    public Weapon secondaryWeapon;
    public Item item;
    public Button thisButton;
    public Text buttonText;

    public GameObject reduceTimeButton;

    long lastPlayedTimeTicks;
    const float updateInterval = 43200;//12 hours in seconds
    int warehouseReduces;
    TimeSpan t;
    Action<AdFinishedEventArgs> adFinished;

    public void applyStartInfos() {
		// Saves the player's own loadout before its fields are overwritten.
		LoadoutInfos.instance.SaveLoadout ();
        LoadoutInfos.instance.primaryWeapon = primaryWeapon;
        LoadoutInfos.instance.secondaryWeapon = secondaryWeapon;
        LoadoutInfos.instance.perk = null;
        LoadoutInfos.instance.item = item;

		PFSaveData.instance.saveValue<long> ("warehouseTime", DateTime.Now.Ticks);
		PFSaveData.instance.saveValue<int> ("warehouseReduces", 0);
    }

    void OnEnable() {
        lastPlayedTimeTicks = PFSaveData.instance.getValue<long>("warehouseTime");


        // Kept in a field so OnDisable can unsubscribe the same delegate.
        adFinished = ( AdFinishedEventArgs args) => {
            if (args.IsCompletedView) {
				//decrease wait time by 2 hours
                lastPlayedTimeTicks -= 2 * 3600 * 10000000L;
				PFSaveData.instance.saveValue<long>("warehouseTime", lastPlayedTimeTicks);

				// Uses the count last read by updateTimer, which is at most a second old.
				PFSaveData.instance.saveValue<int> ("warehouseReduces", warehouseReduces+1);

				PluginAnalytics.WareHouseAdFinished ();
			}
        };
        Vungle.onAdFinishedEvent += adFinished;

        StartCoroutine(updateTimer());
    }

    void OnDisable() {
        Vungle.onAdFinishedEvent -= adFinished;
    }

    IEnumerator updateTimer() {

        while (true) {

            warehouseReduces = PFSaveData.instance.getValue<int>("warehouseReduces");

            reduceTimeButton.SetActive(warehouseReduces < 3);

            long timeDiff = (DateTime.Now.Ticks - lastPlayedTimeTicks) / 10000000;

            long timeTillPlay = (long)updateInterval - timeDiff;

            buttonText.text = timeDiff + string.Empty;

            t = TimeSpan.FromSeconds (timeTillPlay);

            thisButton.interactable = timeTillPlay < 0;
            if (timeTillPlay > 0) {
                buttonText.text = "Come back in: " + string.Format("{0:D2}h:{1:D2}m:{2:D2}s",
                            t.Hours,
                            t.Minutes,
                            t.Seconds);
            }
            else {
                buttonText.text = "Enter the warehouse!";
                reduceTimeButton.SetActive(false);
				// A finished cooldown clears the reduction count for the next one.
				PFSaveData.instance.saveValue<int> ("warehouseReduces", 0);
            }
            yield return new WaitForSeconds(1);
        }
    }
}
