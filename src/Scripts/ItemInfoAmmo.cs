/*
 * Ammo item whose level is fixed at 1. It is bought in batches, and the saved ammo count is
 * clamped.
 */
using System;
using UnityEngine;

public class ItemInfoAmmo : ItemInfo {
	[Header("Ammo Weapons Specific")]
	public int maxAmmo;
	public int priceCashPerBullet;
	public float pricePixelCoinsPerBullet;
	public int amountOfBulletsPerBuy = 10;

	public override int getLevel(){
		return 1;
	}

	public override int getItemPrice(bool pixelCoins){
		if(pixelCoins){
			// Pixel-coin price is truncated, so 10 bullets at 2.55 each cost 25.
			return (int)(amountOfBulletsPerBuy * pricePixelCoinsPerBullet);
		}
		return amountOfBulletsPerBuy * priceCashPerBullet;
	}

	public int getCurrentAmmo(){
		return SaveKeys.getItemAmmo (linkedItem);
	}
		
	public void setCurrentAmmo(int value){
		if (value < 0) {
			value = 0;
		}
		// Clamps to 0..maxAmmo, so -5 saves 0, and 150 saves 100 when maxAmmo is 100.
		SaveKeys.saveItemAmmo (linkedItem, Math.Min(value, maxAmmo));
	}
}
