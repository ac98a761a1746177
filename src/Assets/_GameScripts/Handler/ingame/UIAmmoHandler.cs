/*
 * Shows ammo for the player's two weapons and the count for their item, relays the Pause key to
 * the pause button, and fades a weapon switching text in and out. Start registers this handler
 * with the game handler. setWeapons then caches the player's weapons and item and sets their
 * icons; until it runs, Update shows no ammo or item counts. switchWeapons asks the player to
 * change weapon and restarts the fade.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIAmmoHandler : MonoBehaviour
{
    public Text ammoPrimary, ammoSecondary, switchingWeaponText, amountItem;

    public Image imgPrimary, imgSecondary, imgItem;

    WeaponBullet primaryWeapon, secondaryWeapon;

    Item item;

    public Button pauseButton;

    // Use this for initialization
    void Start()
    {
        PFGameHandler.instance.ammoHandler = this;
    }

    public void setWeapons()
    {
        // A weapon that is not a WeaponBullet is cached as null, which leaves its ammo text
        // untouched. The icons below read the uncast weapons, so they are set either way.
        primaryWeapon = PFGameHandler.instance.player.getPrimaryWeapon() as WeaponBullet;
        secondaryWeapon = PFGameHandler.instance.player.getSecondaryWeapon() as WeaponBullet;
        item = PFGameHandler.instance.player.getItem();
        imgPrimary.sprite = PFGameHandler.instance.player.getPrimaryWeapon().GetComponent<SpriteRenderer>().sprite;
        imgSecondary.sprite = PFGameHandler.instance.player.getSecondaryWeapon().GetComponent<SpriteRenderer>().sprite;
        imgItem.sprite = item.gameObject.GetComponent<SpriteRenderer>().sprite;

    }

    // Update is called once per frame
    void Update()
    {
        if (primaryWeapon)
        {
            ammoPrimary.text = string.Empty + primaryWeapon.Ammo;
            // Infinite-ammo weapons show "inf" instead of a number.
            if (secondaryWeapon is WeaponInfiniteAmmo)
            {
                ammoSecondary.text = "inf";
            }
            else if (secondaryWeapon)
            {
                ammoSecondary.text = string.Empty + secondaryWeapon.Ammo;
            }
        }

        // Pressing Pause outside any menu acts as a click on the pause button.
        if (Input.GetButtonDown("Pause") && !PFGameHandler.instance.isInMenu())
        {
            pauseButton.onClick.Invoke();
        }

        // Damage items show their amount and consumables their charges; any other item type shows
        // a placeholder.
        if (item)
        {
            if (item is ItemDamage)
            {
                amountItem.text = ((ItemDamage)item).amount + string.Empty;
            }
            else if(item is ItemConsumable)
            {
                amountItem.text = ((ItemConsumable)item).Charges + string.Empty;
            }
            else
            {
                amountItem.text = "not impl.";
            }
        }
    }

    /// <summary>
    /// Stopping a running fade first lets a quick second switch restart the text from invisible.
    /// </summary>
    public void switchWeapons()
    {
        StopAllCoroutines();
        switchingWeaponText.enabled = false;
        PFGameHandler.instance.player.tryChangeWeapon();
        StartCoroutine(switchWeaponText());
    }

    /// <summary>
    /// Fades the text in, holds it for 0.5 seconds, fades it out, then hides it.
    /// </summary>
    IEnumerator switchWeaponText()
    {
        switchingWeaponText.enabled = true;
        float alpha = 0;
        Color c = switchingWeaponText.color;
        c.a = alpha;
        while (alpha < 1)
        {
            // Lerping toward 1.1 rather than 1 lets alpha pass 1 after a finite number of frames.
            // At 60 fps each step closes about a sixth of the gap, so the fade-in takes about 14
            // frames. The fade-out toward -0.1 ends the same way.
            alpha = Mathf.Lerp(alpha, 1.1f, Time.deltaTime * 10);
            c.a = alpha;
            switchingWeaponText.color = c;
            yield return null;

        }
        c.a = 1;
        switchingWeaponText.color = c;

        alpha = 1f;
        yield return new WaitForSeconds(0.5f);
        while (alpha > 0)
        {
            alpha = Mathf.Lerp(alpha, -0.1f, Time.deltaTime * 10);
            c.a = alpha;
            switchingWeaponText.color = c;
            yield return null;
        }
        c.a = 0;
        switchingWeaponText.enabled = false;
    }
}
