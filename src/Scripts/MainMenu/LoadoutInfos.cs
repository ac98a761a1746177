/*
 * Persistent singleton holding the chosen primary weapon, secondary weapon, item and perk. Start
 * restores each slot by matching its saved identifier against the main UI's item container, and
 * SaveLoadout writes the identifiers back under the same keys. MainUIHandler.instance and its item
 * container must exist when LoadLoadout runs.
 */
using UnityEngine;

public class LoadoutInfos : MonoBehaviour
{
    /// <summary>
    /// Save keys shared by LoadLoadout and SaveLoadout.
    /// </summary>
    const string idPrimaryWeapon = "loadoutPrimary";
    const string idSecondaryWeapon = "loadoutSecondary";
    const string idItem = "loadoutItem";
    const string idPerk = "loadoutPerk";

    public static LoadoutInfos instance;

    public Weapon primaryWeapon;
    public Weapon secondaryWeapon;
    public Item item;
    public ItemPerk perk;

    public void Awake()
    {
        // Instance erstellen
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else if (instance != this)
        {
            // A duplicate removes only this component, not the object it sits on.
            Destroy(this);
        }
    }

    // Use this for initialization
    void Start()
    {
        LoadLoadout();
    }

    public void LoadLoadout()
    {
        // The Inspector-assigned items are kept as fallbacks for slots with no matching saved
        // identifier.
        var tmpPrimary = this.primaryWeapon;
        var tmpSecondary = this.secondaryWeapon;
        var tmpItem = this.item;
        var tmpPerk = this.perk;
        this.primaryWeapon = (Weapon)this.getCorrespondingItemFromString(PFSaveData.instance.getValue<string>(idPrimaryWeapon));
        this.secondaryWeapon = (Weapon)this.getCorrespondingItemFromString(PFSaveData.instance.getValue<string>(idSecondaryWeapon));
        this.item = this.getCorrespondingItemFromString(PFSaveData.instance.getValue<string>(idItem));
        this.perk = (ItemPerk)this.getCorrespondingItemFromString(PFSaveData.instance.getValue<string>(idPerk));
        // When nothing matched, the fallback is restored and its item level is saved as 1.
        if (!this.primaryWeapon)
        {
            this.primaryWeapon = tmpPrimary;
            SaveKeys.saveItemLevel(primaryWeapon, 1);
        }
        if (!this.secondaryWeapon)
        {
            this.secondaryWeapon = tmpSecondary;
            SaveKeys.saveItemLevel(secondaryWeapon, 1);
        }
        if (!this.item)
        {
            this.item = tmpItem;
            SaveKeys.saveItemLevel(item, 1);
        }
        if (!this.perk)
        {
            this.perk = tmpPerk;
            SaveKeys.saveItemLevel(perk, 1);
        }
    }

    private Item getCorrespondingItemFromString(string str)
    {
        // Linear search where the first item with a matching identifier wins. Returns null when
        // none matches.
        foreach (var it in MainUIHandler.instance.itemContainer.items)
        {
            Item correspondingItem = it.GetComponent(typeof(Item)) as Item;
            if (correspondingItem && correspondingItem.identifier.Equals(str))
            {
                return correspondingItem;
            }
        }
        return null;
    }

    public void SaveLoadout()
    {
        PFSaveData.instance.saveValue<string>(idPrimaryWeapon, this.primaryWeapon.identifier);
        PFSaveData.instance.saveValue<string>(idSecondaryWeapon, this.secondaryWeapon.identifier);
        PFSaveData.instance.saveValue<string>(idItem, this.item.identifier);
        // The perk is optional. Without one, the previously saved perk key is left untouched. The
        // other three slots must be set.
        if (this.perk)
        {
            PFSaveData.instance.saveValue<string>(idPerk, this.perk.identifier);
        }
    }
}
