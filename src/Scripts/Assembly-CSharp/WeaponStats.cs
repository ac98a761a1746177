/*
 * Fills the stat texts for a weapon item: damage per second, shots per second, accuracy, ammo and
 * range. Items whose linked item is not a Weapon leave the texts as they are. Values come from the
 * weapon itself, or from the current modification's oldWeapon scaled by its percentages when the
 * item has ItemModifications. They are then adjusted for the saved item level. activateInfos shows
 * one of the three info panels and hides the other two.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponStats : MonoBehaviour
{
	public Text damageText;

	public Text speedText;

	public Text sprayText;

	public Text ammoText;

	public Text distText;

	public GameObject weaponInfos;

	public GameObject perkInfos;

	public GameObject itemInfos;

	public void setWeaponStats(ItemInfo stats)
	{
		if (stats.linkedItem is Weapon)
		{
			Weapon weapon = (Weapon)stats.linkedItem;
			UnlockRequirement unlockRequirement = weapon.GetComponent<UnlockRequirement>();
			int itemLevel = SaveKeys.getItemLevel(weapon);
			// A weapon at level 0, or one whose unlock requirement is not met, shows "?" for every
			// stat.
			if (itemLevel <= 0 || ((bool)unlockRequirement && !unlockRequirement.isUnlocked()))
			{
				damageText.text = "?";
				speedText.text = "?";
				sprayText.text = "?";
				ammoText.text = "?";
				distText.text = "?";
				return;
			}
			float damagePerSecond = 0f;
			float fireRate = 0f;
			float accuracy = 0f;
			int ammo = 0;
			float distance = 0f;
			fireRate = weapon.cooldown;
			damagePerSecond = weapon.baseDamage / weapon.cooldown;
			if (weapon.identifier == "pixelblaster")
			{
				// pixelblaster counts its base damage twice when no modification applies.
				damagePerSecond = weapon.baseDamage * 2f / weapon.cooldown;
			}
			if (weapon is WeaponBullet)
			{
				float sprayValue = ((WeaponBullet)weapon).sprayValue;
				// A spray of 0 leaves accuracy at 0, which is shown as "max".
				if (sprayValue != 0f)
				{
					accuracy = 1f / ((WeaponBullet)weapon).sprayValue;
				}
				ammo = ((WeaponBullet)weapon).maxAmmo;
				distance = ((WeaponBullet)weapon).maxDistance;
			}
			ItemModifications itemMods = stats.GetComponent<ItemModifications>();
			if ((bool)itemMods)
			{
				ItemContainer.Modification modification = itemMods.loadCurrentModification();
				float damage = modification.oldWeapon.baseDamage * modification.getDMGPerc();
				if (weapon.identifier == "shotgun")
				{
					// Only in the modification path does the shotgun's damage count three times.
					damage *= 3f;
				}
				damagePerSecond = damage / (modification.oldWeapon.cooldown * modification.getCooldownPerc());
				fireRate = modification.oldWeapon.cooldown * modification.getCooldownPerc();
				accuracy = (modification.oldWeapon.sprayValue != 0f) ? (1f / (modification.oldWeapon.sprayValue * modification.getAccPerc())) : 0f;
				ammo = (int)((float)modification.oldWeapon.maxAmmo * modification.getAmmoPerc());
				distance = modification.oldWeapon.maxDistance * modification.getDistPerc();
			}
			// Each level above 1 shortens the cooldown by an eighth of the base, and the result is
			// then turned into shots per second. Example: cooldown 0.5 at level 3 becomes 0.5 /
			// 1.25 = 0.4, which shows as 2.5/s.
			fireRate /= 1f + (float)(itemLevel - 1) / 8f;
			fireRate = 1f / fireRate;
			// The level scales damage by 0.8 + 0.15 per level: baseDamage 10 and cooldown 0.5 give
			// 20, and at level 3 that is multiplied by 1.25 to show 25.0/s.
			damagePerSecond *= 0.8f + (float)itemLevel * 0.15f;
			damageText.text = string.Format("{0:F1}", damagePerSecond) + "/s";
			speedText.text = string.Format("{0:F1}", fireRate) + "/s";
			sprayText.text = string.Format("{0:F1}", accuracy);
			ammoText.text = ammo + string.Empty;
			distText.text = string.Format("{0:F1}", distance) + "m";
			if (accuracy == 0f)
			{
				sprayText.text = "max";
			}
			// Pistols always show unlimited ammo, and pixelblaster shows the player's pixel coins
			// as its ammo.
			if (stats.category == ItemInfo.CATEGORY.PISTOLS)
			{
				ammoText.text = "inf";
			}
			if (weapon.identifier == "pixelblaster")
			{
				ammoText.text = string.Empty + SaveKeys.getPixelCoins();
			}
		}
	}

	private void disableAll()
	{
		weaponInfos.SetActive(false);
		perkInfos.SetActive(false);
		itemInfos.SetActive(false);
	}

	public void activateInfos(GameObject infos)
	{
		disableAll();
		infos.SetActive(true);
	}
}
