/*
 * Fills a side-by-side comparison of a newly rolled weapon modification against the one currently
 * saved for the same weapon. applyWeaponCompare derives damage per second, shots per second, ammo,
 * accuracy and range for both from one WeaponBullet and its item level. It then writes values,
 * percent changes and rarity-coloured names as rich-text colour tags. The new modification is kept
 * so that replaceWeapon, which must come after it, can save it.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowItemCompare : MonoBehaviour {
    public Text textNewWeapon;
    public Text textOldWeapon;

    public Image imgNewWeapon;
    public Image imgOldWeapon;

    public Text textDescNewWeapon;
    public Text textDescOldWeapon;

    public Text textDmgNewWeapon;
    public Text textDmgNewWeaponIncrease;
    public Text textDmgOldWeapon;

    public Text textCooldwnNewWeapon;
    public Text textCooldwnNewWeaponIncrease;
    public Text textCooldwnOldWeapon;

    public Text textAmmoNewWeapon;
    public Text textAmmoNewWeaponIncrease;
    public Text textAmmoOldWeapon;

    public Text textAccNewWeapon;
    public Text textAccNewWeaponIncrease;
    public Text textAccOldWeapon;

    public Text textRarityNewWeapon;
    public Text textRarityOldWeapon;

    public Text textDistanceNewWeapon;
    public Text textDistanceNewWeaponIncrease;
    public Text textDistanceOldWeapon;

    ItemContainer.Modification newModification;

    public void applyWeaponCompare(ItemContainer.Modification modNew) {
        // Both sides use the same WeaponBullet and the same item level. The level factors below
        // are therefore identical for both, and they cancel out in every percent column.
        ItemContainer.Modification modOld = modNew.oldWeapon.GetComponent<ItemModifications>().loadCurrentModification();
        ItemContainer.BaseModification baseMod = MainUIHandler.instance.itemContainer.baseModifications[modNew.parentModification];
        int itemLevelOld = SaveKeys.getItemLevel(modNew.oldWeapon);

        WeaponBullet wb = modNew.oldWeapon;

        newModification = modNew;

        //----------CALC NEW-------------
        float dmgNew = wb.baseDamage * modNew.getDMGPerc();
        if (modNew.identifier == "shotgun") dmgNew *= 3;//Shotgun has 3 ammo normally, so triple dmg for fairer comparison
        // Damage divided by the effective cooldown. For example, 10 base damage with perc 1.2
        // gives 12, and a 0.5 s cooldown with perc 1.0 gives 24/s.
        float dpsNew = dmgNew / (wb.cooldown * modNew.getCooldownPerc());

        // The level multiplier is 0.8 + 0.15·level: level 1 gives 0.95 and level 3 gives 1.25.
        dpsNew *= 0.8f + (itemLevelOld) * 0.15f;

        float cooldownNew = wb.cooldown * modNew.getCooldownPerc();

        // Level 1 leaves the cooldown unchanged, and level 5 divides it by 1.5. The next step
        // inverts it into shots per second, so 0.5 s becomes 2/s.
        cooldownNew /= 1 + (itemLevelOld - 1) / 8f;

        cooldownNew = 1f / cooldownNew;

        float ammoNew = wb.maxAmmo * modNew.getAmmoPerc();
        // Accuracy is the reciprocal of spray, so less spray shows a higher number. Zero spray
        // gives infinity, which form prints as "max".
        float accNew = 1f / (wb.sprayValue * modNew.getAccPerc());
        float distNew = wb.maxDistance * modNew.getDistPerc();


        //----------CALC OLD-------------
        float dmgOld = wb.baseDamage * modOld.getDMGPerc();
        if (modOld.identifier == "shotgun") dmgOld *= 3;//Shotgun has 3 ammo normally, so triple dmg for fairer comparison
        float dpsOld = dmgOld / (wb.cooldown * modOld.getCooldownPerc());

        dpsOld *= 0.8f + (itemLevelOld) * 0.15f;

        float cooldownOld = wb.cooldown * modOld.getCooldownPerc();

        cooldownOld /= 1 + (itemLevelOld - 1) / 8f;

        cooldownOld = 1f / cooldownOld;

        float ammoOld = wb.maxAmmo * modOld.getAmmoPerc();
        float accOld = 1f / (wb.sprayValue * modOld.getAccPerc());
        float distOld = wb.maxDistance * modOld.getDistPerc();


        textOldWeapon.text = "Current Weapon:\n<color=" + getRarityColor(modOld.rarity) + ">" + modOld.Name + "</color>";
        textNewWeapon.text = "New Weapon:\n<color=" + getRarityColor(modNew.rarity) + ">" + modNew.Name + "</color>";

        imgOldWeapon.sprite = modOld.sprite;
        imgNewWeapon.sprite = modNew.sprite;

        textDescOldWeapon.text = modOld.desc;
        textDescNewWeapon.text = modNew.desc;

        textDmgNewWeapon.text = form(dpsNew, 1) + "/s";
        textDmgOldWeapon.text = form(dpsOld, 1) + "/s";
        textDmgNewWeaponIncrease.text = getPercentWithDiff(dpsOld, dpsNew, 1);

        textCooldwnNewWeapon.text = form(cooldownNew, 1) + "/s";
        textCooldwnOldWeapon.text = form(cooldownOld, 1) + "/s";
        textCooldwnNewWeaponIncrease.text = getPercentWithDiff(cooldownOld, cooldownNew, 1);

        // Ammo is truncated for display, but the percent uses the unrounded values.
        textAmmoNewWeapon.text = ((int)ammoNew) + "";
        textAmmoOldWeapon.text = ((int)ammoOld) + "";
        textAmmoNewWeaponIncrease.text = getPercentWithDiff(ammoOld, ammoNew, 1);

        textAccNewWeapon.text = form(accNew, 1);
        textAccOldWeapon.text = form(accOld, 1);
        textAccNewWeaponIncrease.text = getPercentWithDiff(accOld, accNew, 1);


        textDistanceNewWeapon.text = form(distNew, 1) + "m";
        textDistanceOldWeapon.text = form(distOld, 1) + "m";

        textDistanceNewWeaponIncrease.text = getPercentWithDiff(distOld, distNew, 1);

        textRarityNewWeapon.text = "<color=" + getRarityColor(modNew.rarity) + ">" + getRarityString(modNew.rarity) + " Weapon</color>";
        textRarityOldWeapon.text = "<color=" + getRarityColor(modOld.rarity) + ">" + getRarityString(modOld.rarity) + " Weapon</color>";
    }

    public void replaceWeapon() {
        // Saves whatever the last applyWeaponCompare stored; before the first call the field is
        // null.
        newModification.saveModification();
    }


    string form(float val, int decPlaces) {
        // Values above 999999, infinity included, read "max". Anything else is fixed-point, so
        // 23.46 with 1 place gives "23.5".
        if (val > 999999f) {
            return "max";
        }
        return string.Format("{0:F" + decPlaces + "}", val);
    }

    string getPercentWithDiff(float old_, float new_, int decPlaces) {

        // Relative change in percent. For example, old 20 and new 25 gives 25, shown as
        // "<color=lime>+25.0%</color>". Old 0 and new 0 gives NaN and shows white 0%, and old 0
        // with a positive new value gives infinity and shows inf%.
        float percent = ((new_ / old_) - 1f) * 100f;

        // Changes smaller than one unit of the last shown decimal (0.1 for one place) also count
        // as 0%.
        if (float.IsNaN(percent) || Mathf.Abs(percent) < 1f / Mathf.Pow(10, decPlaces)) {
            return "<color=white>0%</color>";
        }
        if (Mathf.Abs(percent) > 999999) {
            return "<color=fuchsia>inf%</color>";
        }
        return getDiff(old_, new_) + string.Format("{0:F" + decPlaces + "}", percent) + "%</color>";
    }

    string getDiff(float old_, float new_) {
        // Only opens the colour tag, which the caller closes. Equal values never get here because
        // they already return as 0%.
        return old_ > new_ ? "<color=red>" : "<color=lime>+";
    }

    string getRarityString(ItemContainer.Rarity rarity) {
        switch (rarity) {
            // Any rarity not listed falls through to Common, just as getRarityColor falls back to
            // white.
            default:
            case ItemContainer.Rarity.COMMON:
                return "Common";
            case ItemContainer.Rarity.UNCOMMON:
                return "Uncommon";
            case ItemContainer.Rarity.RARE:
                return "Rare";
            case ItemContainer.Rarity.EPIC:
                return "Epic";
        }
    }

    string getRarityColor(ItemContainer.Rarity rarity) {
        switch (rarity) {
            default:
            case ItemContainer.Rarity.COMMON:
                return "white";
            case ItemContainer.Rarity.UNCOMMON:
                return "cyan";
            case ItemContainer.Rarity.RARE:
                return "yellow";
            case ItemContainer.Rarity.EPIC:
                return "magenta";
        }
    }
}
