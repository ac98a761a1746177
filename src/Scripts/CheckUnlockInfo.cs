/*
 * On start, finds the first item in the main UI's item list whose UnlockRequirement asks to be
 * shown and reports a first-time unlock, then shows a three-second popup naming it. It does
 * nothing without a MainUIHandler and shows at most one popup.
 */
using UnityEngine;

public class CheckUnlockInfo : MonoBehaviour {
    void Start() {
        if (!MainUIHandler.instance)
            return;
        GameObject[] objs = MainUIHandler.instance.itemContainer.items;
        foreach (GameObject obj in objs) {
            UnlockRequirement unlock = obj.GetComponent<UnlockRequirement>();
            if (!unlock || !unlock.showAfterUnlocked || !unlock.isFirstTimeUnlocked())
                continue;

            MainUIHandler.instance.showPopup(3f, "You just unlocked: " + obj.GetComponent<ItemInfo>().displayName);
            break;
        }
    }
}
