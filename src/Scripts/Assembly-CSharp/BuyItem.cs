/*
 * Runs a shop purchase for the item held in the static itemToBuy, paying in cash or pixel coins
 * depending on this instance's payInPixelCoins flag. buyItem takes the price for the item's
 * current level and passes it to BuyItem_, which takes the money from PFSaveData only if the
 * balance covers it. It then calls applyBought, which refills ammo or raises the item level,
 * updates achievements and sends button ID 10. SelectWeaponList handles ID 10 by redrawing the
 * shop panel for the same itemToBuy.
 */
using UnityEngine;

public class BuyItem : MonoBehaviour
{
	/// <summary>
	/// Shared by every BuyItem instance; SelectWeaponList.applyShopValues sets it to the item the
	/// shop panel is showing.
	/// </summary>
	public static ItemInfo itemToBuy;

	public Animator animVomItemImage;

	public ParticleSystem pSystem;

	public bool payInPixelCoins;

	public void buyItem()
	{
		if (itemToBuy.linkedItem is Item)
		{
			BuyItem_(itemToBuy.linkedItem, itemToBuy.getItemPrice(payInPixelCoins));
		}
	}

	public static int getMaxLevel()
	{
		return ((ItemInfoSingle)itemToBuy).getMaxLevel();
	}

	/// <summary>
	/// Checks the price entry for the item's current level: level 2 reads prices[2], and a price of
	/// 0 or less in the chosen currency means that currency is not offered. A level at or past the
	/// end of prices returns true.
	/// </summary>
	public static bool canBuyWith(bool pixelCoins)
	{
		int itemLevel = SaveKeys.getItemLevel(itemToBuy.linkedItem);
		if (itemLevel < itemToBuy.prices.Length)
		{
			if (pixelCoins && itemToBuy.prices[itemLevel].pricePixelCoins <= 0)
			{
				return false;
			}
			if (!pixelCoins && itemToBuy.prices[SaveKeys.getItemLevel(itemToBuy.linkedItem)].priceCash <= 0)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// When the balance in the chosen currency is below the price, nothing is saved, applied or
	/// reported.
	/// </summary>
	private void BuyItem_(Item item, int price)
	{
		int cash = PFSaveData.instance.getValue<int>("playerCash");
		int pixelCoins = PFSaveData.instance.getValue<int>("pixelCoins");
		if (price <= cash && !payInPixelCoins)
		{
			PFSaveData.instance.saveValue("playerCash", cash - price);
			applyBought(item, itemToBuy is ItemInfoAmmo);
			PluginAnalytics.ItemUpgradeBoughtCash(price, item, itemToBuy is ItemInfoAmmo);
		}
		else if (price <= pixelCoins && payInPixelCoins)
		{
			PFSaveData.instance.saveValue("pixelCoins", pixelCoins - price);
			applyBought(item, itemToBuy is ItemInfoAmmo);
			PluginAnalytics.ItemUpgradeBoughtPixelcoins(price, item, itemToBuy is ItemInfoAmmo);
		}
	}

	/// <summary>
	/// Refill example: maxAmmo 30, current 25, amountOfBulletsPerBuy 10 gives min(5, 10) = 5, so 30
	/// is saved and never more than maxAmmo.
	/// </summary>
	private void applyBought(Item item, bool ammoItem)
	{
		if (ammoItem)
		{
			animVomItemImage.SetTrigger("LeveledUpAmmo");
			ItemInfoAmmo itemInfoAmmo = (ItemInfoAmmo)itemToBuy;
			int refill = Mathf.Min(itemInfoAmmo.maxAmmo - itemInfoAmmo.getCurrentAmmo(), itemInfoAmmo.amountOfBulletsPerBuy);
			SaveKeys.saveItemAmmo(item, ((ItemInfoAmmo)itemToBuy).getCurrentAmmo() + refill);
		}
		else
		{
			animVomItemImage.SetTrigger("LeveledUpStar");
			pSystem.Play();
			int itemLevel = SaveKeys.getItemLevel(item);
			SaveKeys.saveItemLevel(item, itemLevel + 1);
			// The level before the purchase picks the achievement: from 0 it is the first
			// purchase, and from getMaxLevel() - 1 this purchase reaches the top level.
			if (itemLevel == 0)
			{
				PluginGplay.incrementAchievement(PluginGplay.achievementWeaponExpert, 1);
			}
			else if (itemLevel == getMaxLevel() - 1)
			{
				PluginGplay.incrementAchievement(PluginGplay.achievementWeaponGod, 1);
			}
			PluginGplay.unlockAchievement(PluginGplay.achievementWeaponNewbie);
		}
		// ID 10 makes SelectWeaponList refresh its prices, stars and loadout for this item.
		ButtonEvent.sendID(10);
	}
}
