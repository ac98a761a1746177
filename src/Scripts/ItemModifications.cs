/*
 * Rebuilds a weapon's saved modification from the keys written by
 * ItemContainer.Modification.saveModification, using this weapon's sprites.
 */
using UnityEngine;

public class ItemModifications : MonoBehaviour {
	
	public Sprite[] modificationSprites;

	// Load the current modification of this weapon
	public ItemContainer.Modification loadCurrentModification(){
		ItemContainer.Modification c = new ItemContainer.Modification ();
		string identifier = GetComponent<Item>().identifier;
		int currentMod = PFSaveData.instance.getValue<int> ("parentModification_" + identifier);
		ItemContainer.BaseModification mod = MainUIHandler.instance.itemContainer.getParentMod(currentMod);
		c.Name = mod.name;
		c.desc = mod.desc;
		c.sprite = modificationSprites[currentMod];
		c.rarity = mod.rarity;
		c.parentModification = currentMod;
		c.identifier = identifier;
		WeaponBullet b = GetComponent<WeaponBullet> ();
		// Index 0 carries no saved stats: it uses the weapon's own description and an all-zero
		// stats array, which makes each stat getter return its range minimum.
		if (currentMod != 0) {
			c.rolledStats = PFSaveData.instance.getValue<float[]> ("currentMod_rolledStats_" + identifier);
		} else {
			c.desc = b.GetComponent<ItemInfo> ().displayDesc;
			c.rolledStats = new float[5];
		}
		c.piercing = mod.piercing;
		c.bouncy = mod.bouncy;
		c.oldWeapon = b;
		return c;
	}
}
