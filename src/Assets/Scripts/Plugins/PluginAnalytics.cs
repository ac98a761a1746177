/*
 * Static helpers that turn game events into GameAnalytics calls. Design events cover UI visits,
 * shop purchases, level stats and loadouts. Resource events record sources and sinks of
 * Pixelcoins, Dollars, chests and keys. Business events record Google Play purchases, and
 * progression events record level start, fail and completion. Event ids are colon-separated paths
 * built by string concatenation, so any name passed in becomes a path segment. No state is kept
 * between calls, but some methods read other singletons (MainUIHandler, LoadoutInfos,
 * PFGameHandler, SaveKeys), so those must exist when they are called.
 */
using UnityEngine;
using System;
using GameAnalyticsSDK;

public class PluginAnalytics : MonoBehaviour
{
    //PixelCoins Shop----------------------------- 
    public static void PixelCoinsWindowOpened() {
        GameAnalytics.NewDesignEvent("UI:PixelcoinsShop:Enter");
    }

    //Hardmode-----------------------------
    public static void HardmodeWindowOpened() {
        GameAnalytics.NewDesignEvent("UI:HardmodeWindow:Enter");
    }
    //DealWindow-----------------------------
    public static void DealWindowOpened() {
        GameAnalytics.NewDesignEvent("UI:DealWindow:IndicatorEnter");
    }
    public static void DealWindowDontShowAgain()
    {
        GameAnalytics.NewDesignEvent("UI:DealWindow:DontShowAgain");
    }
     
    //Chest -----------------------------
    public static void ChestWindowOpened()
    {
        GameAnalytics.NewDesignEvent("UI:ChestWindow:IndicatorEnter");
    }
    public static void KeyShopOpened()
    {
        GameAnalytics.NewDesignEvent("UI:ChestWindow:KeyShop:Enter");
    }

    public static void ChestReward(string name) {
        // The name is appended unchanged as the last path segment, e.g. name "Key" sends
        // UI:ChestWindow:Reward:Key.
        GameAnalytics.NewDesignEvent("UI:ChestWindow:Reward:" +name );
    }

    //Arena -----------------------------
    public static void DesertArenaWindowOpened() {
        GameAnalytics.NewDesignEvent("UI:Arena:DesertArena:WindowEnter");
    }
    public static void PixelArenaWindowOpened()
    {
        GameAnalytics.NewDesignEvent("UI:Arena:PixelArena:WindowEnter");
    }
    public static void ArenaShopEntered() {
        GameAnalytics.NewDesignEvent("UI:Arena:Shop:Enter");
    }

    //Warehouse -----------------------------
    public static void WareHouseWindowOpened() {
        GameAnalytics.NewDesignEvent("UI:Warehouse:WindowEnter");
    }
    public static void WareHouseWindowOpenedIndicator() {
        GameAnalytics.NewDesignEvent("UI:Warehouse:IndicatorEnter");
    }
    public static void WareHouseStarted() {
        GameAnalytics.NewDesignEvent("UI:Warehouse:WarehouseStarted");
    }
    public static void WarehouseShopEntered() {
        GameAnalytics.NewDesignEvent("UI:Warehouse:Shop:Enter");
    }
    public static void WareHouseAdStarted() {
        GameAnalytics.NewDesignEvent("UI:Warehouse:Misc:WarehouseAdStarted");
    }
    public static void WareHouseAdFinished() {
        GameAnalytics.NewDesignEvent("UI:Warehouse:Misc:WarehouseAdFinished");
    }

    //Chest-----------------------------
    public static void KeyChestUsed() {
        // A key chest opening is reported as two sinks with the same event type: one chest and one
        // key are each consumed.
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Chest", 1, "ChestOpening", "KeyChestOpen");
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "ChestKey", 1, "ChestOpening", "KeyChestOpen");
    }
    public static void FreeChestUsed() {
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Chest", 1, "ChestOpening", "FreeChestOpen");
    }

    public static void ChestPickup() {
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Chest", 1, "Gameplay", "Pickup");
    }

    public static void PixelCoinsPickup(int amount) {
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Pixelcoins", amount, "Gameplay", "Pickup");
    }

    /// <summary>
    /// Outer layer of the store receipt. JsonUtility fills Payload from a JSON field of that exact
    /// name, and the Payload string is itself JSON that is parsed into GooglePurchasePayload.
    /// </summary>
    [Serializable]
    private struct GooglePurchaseReceipt
    {
        public string Payload;
    }

    /// <summary>
    /// Inner receipt layer. The field names must match the JSON keys exactly, since JsonUtility
    /// maps by name and leaves unmatched fields at their defaults.
    /// </summary>
    [Serializable]
    private struct GooglePurchasePayload
    {
        public string json;
        public string signature;
    }

    /// <summary>
    /// Sends a USD business event for a Pixelcoins pack with the receipt's data and signature. Only
    /// when validPurchase is true does it also send a Pixelcoins source of amount under the product
    /// id. The price is passed to GameAnalytics unchanged, as the caller gives it.
    /// </summary>
    public static void PixelCoinsBought(int preis, string receipt, string id, bool validPurchase, int amount)
    {
        string json = string.Empty;
        string signature = string.Empty;
        // Any exception from either parse leaves json and signature empty. The business event
        // below is still sent.
        try
        {
            GooglePurchaseReceipt r = JsonUtility.FromJson<GooglePurchaseReceipt>(receipt);
            GooglePurchasePayload pl = JsonUtility.FromJson<GooglePurchasePayload>(r.Payload);
            json = pl.json;
            signature = pl.signature;
        }
        catch
        {
            Debug.Log("Could not parse receipt");
            json = string.Empty;
            signature = string.Empty;

        }

        GameAnalytics.NewBusinessEventGooglePlay("USD", preis, "Pixelcoins", id, "PixelcoinsShop", json, signature);
        if (validPurchase)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Pixelcoins", amount, "IAP", id);
        }
    }

    /// <summary>
    /// Same receipt handling as PixelCoinsBought, but the granted resources are fixed: a valid
    /// purchase reports 500 Pixelcoins, 3 keys and 3 chests, all under item id removeadsdeal,
    /// whatever id is passed.
    /// </summary>
    public static void RemoveAdsDeal(int preis, string receipt, string id, bool validPurchase)
    {
        string json = string.Empty;
        string signature = string.Empty;
        try
        {
            GooglePurchaseReceipt r = JsonUtility.FromJson<GooglePurchaseReceipt>(receipt);
            GooglePurchasePayload pl = JsonUtility.FromJson<GooglePurchasePayload>(r.Payload);
            json = pl.json;
            signature = pl.signature;
        }
        catch
        {
            Debug.Log("Could not parse receipt");
            json = string.Empty;
            signature = string.Empty;

        }

        GameAnalytics.NewBusinessEventGooglePlay("USD", preis, "Deals", id, "Deal", json, signature);
        if (validPurchase)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Pixelcoins", 500, "IAP", "removeadsdeal");
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "ChestKey", 3, "IAP", "removeadsdeal");
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Chest", 3, "IAP", "removeadsdeal");
        }
    }

    /// <summary>
    /// Same flow as PixelCoinsBought for key packs: a business event under the Keys item type, then
    /// a ChestKey source of amount only for a valid purchase.
    /// </summary>
    public static void KeysBought(int preis, string receipt, string id, bool validPurchase, int amount)
    {
        string json = string.Empty;
        string signature = string.Empty;
        try
        {
            GooglePurchaseReceipt r = JsonUtility.FromJson<GooglePurchaseReceipt>(receipt);
            GooglePurchasePayload pl = JsonUtility.FromJson<GooglePurchasePayload>(r.Payload);
            json = pl.json;
            signature = pl.signature;
        }
        catch
        {
            Debug.Log("Could not parse receipt");
            json = string.Empty;
            signature = string.Empty;
        }

        GameAnalytics.NewBusinessEventGooglePlay("USD", preis, "Keys", id, "ChestkeyShop", json, signature);
        if (validPurchase)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "ChestKey", amount, "IAP", id);
        }
    }

    /// <summary>
    /// Reports Dollars spent in the loadout shop under the item's name. It then sends either a
    /// refill event or an upgrade event ending in the level SaveKeys returns at call time, e.g.
    /// level 3 of item Rifle gives Shops:LoadoutShop:Upgrades:Rifle:3. The reported level therefore
    /// depends on whether the caller stored the new level before calling.
    /// </summary>
    public static void ItemUpgradeBoughtCash(int price, Item weapon, bool ammo) {
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Dollars", price, "LoadoutShop", weapon.name);
        if (ammo)
        {
            GameAnalytics.NewDesignEvent("Shops:LoadoutShop:Refill:" + weapon.name);
        }
        else {
            GameAnalytics.NewDesignEvent("Shops:LoadoutShop:Upgrades:" + weapon.name + ":" + SaveKeys.getItemLevel(weapon));
        }
    }
    /// <summary>
    /// Identical to ItemUpgradeBoughtCash except that the sink currency is Pixelcoins.
    /// </summary>
    public static void ItemUpgradeBoughtPixelcoins(int price, Item weapon, bool ammo)
    {
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Pixelcoins", price, "LoadoutShop", weapon.name);
        if (ammo)
        {
            GameAnalytics.NewDesignEvent("Shops:LoadoutShop:Refill:" + weapon.name);
        }
        else {
            GameAnalytics.NewDesignEvent("Shops:LoadoutShop:Upgrades:" + weapon.name + ":" + SaveKeys.getItemLevel(weapon));
        }
    }

    /// <summary>
    /// Looks up the display name for characterID among the CHARACTER items in the UI container. If
    /// none matches, name stays empty and the events carry an empty segment; if several match, the
    /// last one wins. The sink item id joins name and skill with an underscore, while the design
    /// event uses colons and adds the level.
    /// </summary>
    public static void CharacterUpgrade(int characterID, string skill, int level, int price) {
        string name = string.Empty;
        GameObject[] chars = MainUIHandler.instance.itemContainer.filterItemsByCategory(ItemInfo.CATEGORY.CHARACTER, false);
        foreach (GameObject character in chars)
        {
            UIItemCharacter temp = character.GetComponent<UIItemCharacter>();
            if (temp.characterID == characterID)
            {
                name = temp.displayName;
            }
        }
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Pixelcoins", price, "CharacterShop", name + "_" + skill);
        GameAnalytics.NewDesignEvent("Shops:CharacterShop:" + name + ":" + skill + ":" + level);
    }

    public static void WareHouseUpgrade(string name, int price) {
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Pixelcoins", price, "WarehouseShop", name);
        GameAnalytics.NewDesignEvent("Shops:WarehouseShop:Upgrades:" + name);
    }

    /// <summary>
    /// The design event is sent for every upgrade. The flag only chooses whether the sink is
    /// counted in Pixelcoins or Dollars.
    /// </summary>
    public static void ArenaUpgrade(string name, int price, int level, bool pixelcoins) {
        GameAnalytics.NewDesignEvent("Shops:ArenaShop:Upgrades:" + name +":"+level);
        if (pixelcoins)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Pixelcoins", price, "ArenaShop", name);
        }
        else {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Dollars", price, "ArenaShop", name);
        }
    }

    
    /// <summary>
    /// The arena name becomes the resource item id, so each arena is tallied separately.
    /// </summary>
    public static void CompleteArena(string arenaname, int cash) {
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Dollars", cash, "Gameplay", arenaname);
    }

    /// <summary>
    /// Each amount is reported only below its threshold: cash under 20000 and pixelcoins under 300.
    /// For example, cash 25000 with pixelcoins 120 sends only the Pixelcoins event.
    /// </summary>
    public static void CompleteWarehouse(int cash, int pixelcoins) {
        if (cash < 20000)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Dollars", cash, "Bonus", "Warehouse");
        }
        if (pixelcoins < 300)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Pixelcoins", pixelcoins, "Bonus", "Warehouse");
        }   
    }

    public static void WarehouseChestLooted()
    {
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Chest", 1, "Bonus", "Warehouse");
    }

    //Level complete
    public static void CompleteLevel(int level, int sterne, int zeitInSekunden, int cash, bool chest)
    {
        // Three design events carry numeric values, each under its own id for this level: sterne,
        // zeitInSekunden and PFGameHandler.instance.globalDifficulty. For example, level 4 gives
        // Gameplay:Levels:4:Complete:Sterne.
        GameAnalytics.NewDesignEvent("Gameplay:Levels:" + level + ":Complete:Sterne", sterne);
        GameAnalytics.NewDesignEvent("Gameplay:Levels:" + level + ":Complete:Zeit", zeitInSekunden);
        GameAnalytics.NewDesignEvent("Gameplay:Levels:" + level + ":Complete:Schwierigkeitsgrad", PFGameHandler.instance.globalDifficulty);

        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Dollars", cash, "Gameplay", "LevelCompletions");

        // "" + level + "" only turns the level number into the progression string. sterne is
        // passed as the progression score.
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "" + level + "", "LevelProgress", sterne);

        // A chest source is added only when the chest flag is set.
        if (chest)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Chest", 1, "Gameplay", "LevelCompletions");
        }
    }
    /// <summary>
    /// Uses the same level string as CompleteLevel and FailLevel, so Start, Fail and Complete
    /// progression events line up per level.
    /// </summary>
    public static void StartLevel(int level)
    {
        GameAnalytics.NewDesignEvent("Gameplay:Levels:" + level + ":Start");
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "" + level + "", "LevelProgress");

    }

    public static void FailLevel(int level)
    {
        GameAnalytics.NewDesignEvent("Gameplay:Levels:" + level + ":Fail");
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, "" + level + "", "LevelProgress");
    }

    /// <summary>
    /// Reads the four equipped names from LoadoutInfos.instance, so all four slots must be
    /// non-null. It resolves the current character's display name with the same lookup as
    /// CharacterUpgrade (empty if not found), then sends one design event per slot.
    /// </summary>
    public static void Loadout() {
        string primaryName = LoadoutInfos.instance.primaryWeapon.name;
        string secondaryName = LoadoutInfos.instance.secondaryWeapon.name;
        string itemName = LoadoutInfos.instance.item.name;
        string perkName = LoadoutInfos.instance.perk.name;
        int charid = SaveKeys.getCurrentCharacterID();
        string charname = string.Empty;
        GameObject[] chars = MainUIHandler.instance.itemContainer.filterItemsByCategory(ItemInfo.CATEGORY.CHARACTER, false);
        foreach (GameObject character in chars)
        {
            UIItemCharacter temp = character.GetComponent<UIItemCharacter>();
            if (temp.characterID == charid)
            {
                charname = temp.displayName;
            }
        }

        GameAnalytics.NewDesignEvent("Gameplay:Loadout:Primary:" + primaryName);
        GameAnalytics.NewDesignEvent("Gameplay:Loadout:Secondary:" + secondaryName);
        GameAnalytics.NewDesignEvent("Gameplay:Loadout:Item:" + itemName);
        GameAnalytics.NewDesignEvent("Gameplay:Loadout:Perk:" + perkName);
        GameAnalytics.NewDesignEvent("Gameplay:Loadout:Character:" + charname);
    }

   
}
