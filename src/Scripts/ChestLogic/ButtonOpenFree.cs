/*
 * Drives the free-chest button. On enable, a coroutine asks a remote server for a day count and
 * the remaining time. The button unlocks once that day count exceeds the saved one; otherwise the
 * label counts down each second and the server is asked again when the countdown ends. Opening
 * grants one random key, saves the current day count so the button locks until the server's day
 * advances, and restarts the check.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class ButtonOpenFree : MonoBehaviour {
    public Text buttonText;
    public Button button;

    TimeSpan t;
    int daysPast;

    private void OnEnable() {
        StartCoroutine(checkTime());
    }

    public void openChest() {
     
        // Seeds Unity's global Random from the saved value, then stores a fresh seed drawn from
        // it. Each open therefore starts from the seed saved by the previous open, and the global
        // generator stays reseeded for every later Random call.
        Random.InitState(PFSaveData.instance.getValue<int>("openFreePastKey"));
        PFSaveData.instance.saveValue("openFreePastKey", UnityEngine.Random.Range(100000000, 999999999));

        MainUIHandler.instance.itemContainer.addRandomKeys(1);
        PFSaveData.instance.saveValue("openFreeDaysPast", daysPast);
        button.interactable = false;
        // Stops a countdown that may still be running, so two loops never write the label at the
        // same time.
        StopAllCoroutines();
        StartCoroutine(checkTime());
    }

    IEnumerator checkTime() {
        WWW w = new WWW("http://telbezo.example/dateTime.php");
        yield return w;
        if (w.error != null) {
            buttonText.text = "No internet connection...";
            button.interactable = false;
        } else {
            // The digits before the first ';' are the day count, and the six digits after it are
            // the remaining hours, minutes and seconds. For example, "12;053007" gives 12 days and
            // 5:30:07 left. When there is no ';', the whole text is parsed as the day count.
            string remoteTime = w.text;
            int offset = 0;
            foreach (char c in remoteTime) {
                if (c == ';')
                    break;
                offset++;
            }
            daysPast = int.Parse(remoteTime.Substring(0, offset));
            Debug.Log("Days Past: " + daysPast);
            if (daysPast > PFSaveData.instance.getValue<int>("openFreeDaysPast")) {
                // Even after a new day, the button unlocks only while at least one chest is
                // stored.
                button.interactable = SaveKeys.getAmountChests() > 0;
                buttonText.text = "Open free";
            } else {
                int hoursLeft = int.Parse(remoteTime.Substring(1 + offset, 2));
                int minutesLeft = int.Parse(remoteTime.Substring(3 + offset, 2));
                int secondsLeft = int.Parse(remoteTime.Substring(5 + offset, 2));
                t = new TimeSpan(hoursLeft, minutesLeft, secondsLeft);

                // Ticks once per scaled second from the server's time. At zero, a new check
                // replaces this loop instead of unlocking the button directly.
                while (true) {
                    if (t.TotalSeconds > 0) {
                        t = t.Subtract(TimeSpan.FromSeconds(1));
                        buttonText.text = "Open free in:\n" + t.ToString();
                        button.interactable = false;
                    } else {
                        StartCoroutine(checkTime());
                        break;
                    }

                    yield return new WaitForSeconds(1);
                }
            }
        }
    }

    public void FreechestAnalytics()
    {
        PluginAnalytics.FreeChestUsed();
    }
}
