/*
 * Animates a strip of item tiles that scrolls, slows down and stops on a preselected modification,
 * then opens the item comparison. startRollingModification fills the tiles with random filler,
 * lines them up from x = -186 in widthPerTile steps and starts startRolling. startRolling places
 * the prize in the tile that will stop at the centre slot, scrolls with wrap-around, and after a
 * one-second pause triggers the compare animation and fills the compare window.
 */
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class Rollbar : MonoBehaviour {
    public int widthPerTile = 62;
    public RectTransform[] imgs;
    public GameObject windowItemCompare;

    public AudioClip chestclick;

    void populateRandomItems(bool golden) {
        // Filler is drawn by rejection: at most 2 epics (4 when golden), and golden strips also
        // reject common and uncommon draws. When golden and out of epics, the loop keeps drawing
        // until it gets a rare.
        int epics = golden ? 4 : 2;
        for (int i = 0; i < imgs.Length; i++) {
            ItemContainer.Modification mod = null;
            while (mod == null) {
                mod = MainUIHandler.instance.itemContainer.getRandomModification(false, Random.Range(int.MinValue, int.MaxValue));
                if (mod.rarity == ItemContainer.Rarity.EPIC) {
                    if (epics > 0) {
                        epics--;
                    } else {
                        mod = null;
                    }
                }
                if (mod != null && golden) {
                    if (mod.rarity == ItemContainer.Rarity.COMMON || mod.rarity == ItemContainer.Rarity.UNCOMMON) {
                        mod = null;
                    }
                }
            }
            imgs[i].GetComponent<RollbarContainer>().setContent(mod);
        }

        //force a Epic if we have multiple left
        if (epics >= 2) {
            imgs[Random.Range(0, imgs.Length)].GetComponent<RollbarContainer>().setContent(MainUIHandler.instance.itemContainer.getRandomModificationWithRarity(ItemContainer.Rarity.EPIC));
        }
    }

    void sortChildren() {
        for (int i = 0; i < imgs.Length; i++) {
            // Places tile i at -186 + widthPerTile·i. With the default 62, tile 3 sits at x = 0.
            imgs[i].anchoredPosition = new Vector2(-186 + widthPerTile * i, imgs[i].anchoredPosition.y);
        }
    }

    public IEnumerator startRollingModification(ItemContainer.Modification modification, bool golden) {
        yield return null;//we need this for instantiated modifications
        populateRandomItems(golden);
        sortChildren();
        StartCoroutine(startRolling(Random.Range(24, 32), modification));
    }

    IEnumerator startRolling(int amount, ItemContainer.Modification mod) {
        yield return null;//we need this for instantiated modifications

        if (mod.parentModification == 0) {
            PluginAnalytics.ChestReward("Default");
        }
        else
        {
            PluginAnalytics.ChestReward(MainUIHandler.instance.itemContainer.baseModifications[mod.parentModification].name);
        }
        // Moving amount tiles left shifts every tile's slot by amount, so the tile that ends in
        // slot 3 is (amount + 3) mod count. For example, with 8 tiles and amount 26, index 29 % 8
        // = 5.
        int index = (amount + 3) % imgs.Length;
        imgs[index].GetComponent<RollbarContainer>().setContent(mod);

        float distanceToTravel = amount * widthPerTile;
        // Starting the counter at a random r makes the strip move only amount·widthPerTile − r in
        // total. The prize therefore stops r units right of slot 3, anywhere within ±28.
        float distanceTraveled = Random.Range(-28f, 28);
        float rollSpeed = 180f;

        for (; ; ) {
            distanceTraveled += Time.deltaTime * rollSpeed;
            //move
            for (int i = 0; i < imgs.Length; i++) {
                imgs[i].anchoredPosition -= new Vector2(Time.deltaTime * rollSpeed, 0);

                // A tile that passes the left edge jumps one full strip length to the right and
                // keeps its overshoot, so spacing stays even. Each jump plays a click.
                if (imgs[i].anchoredPosition.x < -186) {
                    float diff = 186 + imgs[i].anchoredPosition.x;
                    GetComponent<AudioSource>().PlayOneShot(chestclick, 1f);
                    imgs[i].anchoredPosition = new Vector2(-186 + diff + widthPerTile * imgs.Length, imgs[i].anchoredPosition.y);
                }
            }
            // Speed is the remaining distance plus 5, capped at 500. For example, 1500 left gives
            // 500 and 100 left gives 105. The +5 keeps the strip moving until it crosses the
            // target.
            rollSpeed = Mathf.Min(500f, (distanceToTravel - distanceTraveled) * 1f + 5);

            if (distanceTraveled > distanceToTravel) {
                for (int i = 0; i < imgs.Length; i++) {
                    // Pushes every tile back by the overshoot of the last frame, so the strip ends
                    // exactly at the planned distance.
                    imgs[i].anchoredPosition += new Vector2(distanceTraveled - distanceToTravel, 0);
                }
                break;
            }

            yield return null;
        }

        yield return new WaitForSeconds(1);

        GetComponent<AnimatorReference>().triggerAnimator("TriggerItemCompare");
        StartCoroutine(applyWeaponCompare(mod));
    }

    IEnumerator applyWeaponCompare(ItemContainer.Modification mod) {
        // Waits one frame after the compare animation trigger before filling the window.
        yield return null;

        windowItemCompare.GetComponent<WindowItemCompare>().applyWeaponCompare(mod);
    }
}
