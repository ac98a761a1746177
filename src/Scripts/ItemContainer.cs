/*
 * Holds the item prefabs and the table of base modifications, and rolls random weapon
 * modifications from them. Each roll seeds UnityEngine.Random, so a stored chest key seed always
 * reproduces the same modification. The seed picks a base modification, checks its probability,
 * chooses a modifiable primary weapon and rolls stats. Stats are stored as 0–1 fractions of each
 * range, and Modification's getters map them back through the base modification in MainUIHandler's
 * container. Chest key seeds are kept in save data as a first-in, first-out list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ItemContainer : MonoBehaviour {

	/// <summary>
	/// Group ids for filterItemsByGroup.
	/// </summary>
	public const int GROUP_PRIMARY = 0;
	public const int GROUP_SECONDARY = 1;
	public const int GROUP_ALL_EXCEPT_CHARACTER = 2;

	[System.Serializable]
	public class BaseModification {
		[Header("General")]
		public string name;
		public string desc;
		[Range(0,1)]
		public float probability;
		public Rarity rarity;
		[Header("Extra")]
		public int piercing;
		public int bouncy;
		[HideInInspector]
		public int parentModification;
		[Header("Ammo")]
		public float minAmmoPerc = 1.0f;
		public float maxAmmoPerc = 1.0f;
		[Header("DMG")]
		public float minDMGPerc = 1.0f;
		public float maxDMGPerc = 1.0f;
		[Header("Cooldown")]
		public float minCooldownPerc = 0.9f;
		public float maxCooldownPerc = 1.0f;
		[Header("Spray")]
		public float minAccPerc = 0.9f;
		public float maxAccPerc = 1.0f;
		[Header("Dist")]
		public float minDistPerc = 1.0f;
		public float maxDistPerc = 1.0f;

		public bool isValidRoll(){
			// A probability of 0 never passes; higher values pass about that share of the time.
			return Random.Range (0.0f, 1.0f) < probability;
		}

		public float[] rollRandomStats(WeaponBullet b){
			float[] stats = new float [5];
			// Each stat is a random value in its range, turned back into its position within the
			// range. For example, a cooldown range of 0.9–1.0 that rolls 0.95 stores 0.5.
			// getCooldownPerc later maps 0.5 back to 0.95.
			stats [0] = Mathf.InverseLerp (minAmmoPerc, maxAmmoPerc, Random.Range (minAmmoPerc, maxAmmoPerc)); //AmmoStat
			stats [1] = Mathf.InverseLerp (minDMGPerc, maxDMGPerc, Random.Range (minDMGPerc, maxDMGPerc)); //DMGStat
			stats [2] = Mathf.InverseLerp (minCooldownPerc, maxCooldownPerc, Random.Range (minCooldownPerc, maxCooldownPerc)); //CooldownStat
			stats [3] = Mathf.InverseLerp (minAccPerc, maxAccPerc, Random.Range (minAccPerc, maxAccPerc)); //AccStat
			stats [4] = Mathf.InverseLerp (minDistPerc, maxDistPerc, Random.Range (minDistPerc, maxDistPerc)); //DistStat
			Debug.Log ("rolled stats perc: " + stats[0] + " " + stats[1]);
			return stats;
		}
	}

	public enum Rarity {
		COMMON,
		UNCOMMON,
		RARE,
		EPIC
	}

	public GameObject[] items;
	public BaseModification[] baseModifications;

	public BaseModification getParentMod(int id) {
		return baseModifications [id];
	}

	public Modification getRandomModificationWithRarity(Rarity rarity){
		// Uses trueProbability false, so the probability check is skipped and no name, description
		// or stats are set; only rarity, parent index and weapon are filled in. Rolls repeat until
		// the rarity matches.
		Modification mod = getRandomModification (false, Random.Range(int.MinValue, int.MaxValue));
		if (mod.rarity == rarity) {
			return mod;
		}
		return getRandomModificationWithRarity (rarity);
	}

	public void addRandomKeys(int amount){
		// The list is created if no seeds are stored yet, and new seeds are appended at the end.
		List<int> keySeeds = PFSaveData.instance.getValue<List<int>> ("chestKeySeeds");
		if (keySeeds == null) {
			keySeeds = new List<int> ();
		}
		for (int i = 0; i < amount; i++) {
			keySeeds.Add (Random.Range (int.MinValue, int.MaxValue));
		}
		PFSaveData.instance.saveValue<List<int>> ("chestKeySeeds", keySeeds);
		PFSaveData.instance.writeDataToDisk ();
	}

	public int getCurrentKey(bool remove){
		List<int> keySeeds = PFSaveData.instance.getValue<List<int>> ("chestKeySeeds");
		// Reads the oldest stored seed, so at least one key must be stored.
		int key = keySeeds [0];
		if (remove) {
			keySeeds.RemoveAt (0);
			PFSaveData.instance.saveValue<List<int>> ("chestKeySeeds", keySeeds);
			PFSaveData.instance.writeDataToDisk ();
		}
		return key;
	}

	public Modification getRandomModification(){
		return getRandomModification (true, Random.Range (int.MinValue, int.MaxValue));
	}
		
	public Modification getRandomModification(bool trueProbability){
		return getRandomModification (trueProbability, Random.Range (int.MinValue, int.MaxValue));
	}
		
	public Modification getRandomModification(bool trueProbability, int seed){
		int mod = 0;
		// Reseeding makes every following roll, including the weapon choice, depend only on the
		// seed.
		Random.InitState (seed);
		mod = Random.Range (0, baseModifications.Length);
		BaseModification curMod = baseModifications [mod];
		// With trueProbability false, the chosen base modification is always accepted.
		if (curMod.isValidRoll () || !trueProbability) {
			WeaponBullet w = getWeaponThatCanBeModified (seed);
			curMod.parentModification = mod;
			Modification roMod = new Modification ();
			roMod.rarity = curMod.rarity;
			roMod.parentModification = mod;
			if (trueProbability) {
				float[] values = curMod.rollRandomStats (w);
				roMod.Name = curMod.name;
				// Index 0 takes the weapon's own description instead of the base modification's
				// text.
				roMod.desc = (mod == 0? w.GetComponent<ItemInfo> ().displayDesc : curMod.desc);
				roMod.rolledStats = values;
			}
			// setWeapon needs parentModification set first, because it uses that index to pick the
			// sprite.
			roMod.setWeapon (w);
			return roMod;
		} else {
			// Wraps int.MaxValue to int.MinValue so that seed + 1 cannot overflow.
			if (seed == int.MaxValue) {
				seed = int.MinValue;
			}
			return getRandomModification (trueProbability, seed + 1);
		}
	}

	public WeaponBullet getWeaponThatCanBeModified(int seed){
		// Prefers bought rifles and heavy weapons, and falls back to all of them if none of the
		// bought ones has ItemModifications.
		GameObject[] rifles = filterItemsByGroup(GROUP_PRIMARY, true);
		// all rifles and heavy weapons if none of the bought ones can be modified
		if (!System.Array.Exists (rifles, r => r.GetComponent<ItemModifications> () != null))
			rifles = filterItemsByGroup(GROUP_PRIMARY, false);
		GameObject o = null;
		o = rifles [Random.Range (0, rifles.Length)];
		if (o.GetComponent<ItemModifications> ()) {
			return o.GetComponent<WeaponBullet> ();
		}
		// A positive seed is bumped and reseeded; otherwise the retry passes 0 and keeps drawing
		// from the current random sequence.
		if (seed > 0) {
			Random.InitState (seed + 1);
		}
		return getWeaponThatCanBeModified (seed > 0 ? seed + 1 : 0);
	}

	public GameObject[] filterItemsByCategory(ItemInfo.CATEGORY category, bool onlyBought){
		List<GameObject> weaponsCorrectCategory = new List<GameObject>();
		foreach (GameObject o in items) {
			ItemInfo i = o.GetComponent<ItemInfo> ();
			if (i == null) {
				continue;
			}
			if (i.category == category) {
				// With onlyBought, an item counts when its linked item has a saved level above 0,
				// or when its linked identifier is "noneIdentifier".
				if (onlyBought && i.linkedItem && SaveKeys.getItemLevel (i.linkedItem) > 0) {
					weaponsCorrectCategory.Add (o);
					continue;
				} else if (!onlyBought || i.linkedItem.identifier == "noneIdentifier") {
					weaponsCorrectCategory.Add (o);
					continue;
				}
			}
		}
		return weaponsCorrectCategory.ToArray ();
	}

	public GameObject[] filterItemsByGroup(int group, bool onlyBought){
		List<GameObject> items = new List<GameObject>();
		// CHARACTER items belong to no group, and an unknown group id returns null.
		switch (group) {
		case GROUP_PRIMARY:
			add(items, filterItemsByCategory (ItemInfo.CATEGORY.RIFLES, onlyBought));
			add(items, filterItemsByCategory (ItemInfo.CATEGORY.HEAVY, onlyBought));
			return items.ToArray ();
		case GROUP_SECONDARY:
			return filterItemsByCategory (ItemInfo.CATEGORY.PISTOLS, onlyBought);
		case GROUP_ALL_EXCEPT_CHARACTER:
			add(items, filterItemsByGroup (GROUP_PRIMARY, onlyBought));
			add(items, filterItemsByCategory (ItemInfo.CATEGORY.PISTOLS, onlyBought));
			add(items, filterItemsByCategory (ItemInfo.CATEGORY.ITEM, onlyBought));
			add(items, filterItemsByCategory (ItemInfo.CATEGORY.PERK, onlyBought));
			return items.ToArray ();
		default:
			return null;
		}
	}

	private void add(List<GameObject> t, GameObject[] g){
		foreach (GameObject o in g) {
			t.Add (o);
		}
	}

	public class Modification {
		public WeaponBullet oldWeapon;
		private string name;
		public string desc;
		public string identifier;
		public int parentModification;
		public Rarity rarity;
		public Sprite sprite;
		public float[] rolledStats;
		public int piercing;
		public int bouncy;

		/// <summary>
		/// Once a weapon is set, the weapon's display name is appended, so "Sharp" on a weapon
		/// shown as "Rifle" reads "Sharp Rifle".
		/// </summary>
		public string Name {
			get {
				if (!oldWeapon) {
					return name;
				}
				return name + " " + oldWeapon.GetComponent<ItemInfo> ().displayName;
			}

			set {
				name = value;
			}
		}
			
		public float getAmmoPerc(){
			// Stat getters use the base modification table of MainUIHandler's container, and they
			// index rolledStats in the order ammo, damage, cooldown, accuracy, distance.
			BaseModification c = MainUIHandler.instance.itemContainer.baseModifications [parentModification];
			return Mathf.Lerp (c.minAmmoPerc, c.maxAmmoPerc, rolledStats [0]);
		}
			
		public float getDMGPerc(){
			BaseModification c = MainUIHandler.instance.itemContainer.baseModifications [parentModification];
			return Mathf.Lerp (c.minDMGPerc, c.maxDMGPerc, rolledStats [1]);
		}

		public float getCooldownPerc(){
			BaseModification c = MainUIHandler.instance.itemContainer.baseModifications [parentModification];
			return Mathf.Lerp (c.minCooldownPerc, c.maxCooldownPerc, rolledStats [2]);
		}

		public float getAccPerc(){
			BaseModification c = MainUIHandler.instance.itemContainer.baseModifications [parentModification];
			return Mathf.Lerp (c.minAccPerc, c.maxAccPerc, rolledStats [3]);
		}

		public float getDistPerc(){
			BaseModification c = MainUIHandler.instance.itemContainer.baseModifications [parentModification];
			return Mathf.Lerp (c.minDistPerc, c.maxDistPerc, rolledStats [4]);
		}

		public void setWeapon(WeaponBullet b){
			this.oldWeapon = b;
			this.identifier = b.identifier;
			sprite = b.GetComponent<ItemModifications>().modificationSprites[parentModification];
		}

		public void saveModification(){
			// Keys are per weapon identifier, and ItemModifications.loadCurrentModification reads
			// the same keys back.
			PFSaveData.instance.saveValue<int> ("parentModification_" + identifier, parentModification);
			PFSaveData.instance.saveValue<float[]> ("currentMod_rolledStats_" + identifier, rolledStats);
		}
	}
}
