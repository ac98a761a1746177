/*
 * Holds one character's upgrade levels for health, resistance and physique. They are loaded from
 * PFSaveData on enable and saved on disable, under keys suffixed with the characterID of the
 * UIItemCharacter on the same object. Each stat begins at its start value, and its price table is
 * indexed by the number of upgrades bought.
 */
using UnityEngine;

public class PlayerLevels : MonoBehaviour {


	[Header("Hitpoints")]
	public int startHealth;                                                                                                                                                                                                                         
	[System.NonSerialized]
	public int levelHealth;
	public int[] pricesHealth;

	[Header("Resistance")]
	public int startResistance;
	[System.NonSerialized]
	public int resistance;
	public int[] pricesResistance;

	[Header("Physique")]
	public int startPhysique;
	[System.NonSerialized]
	public int levelPhysique;
	public int[] pricesPhysique;

	public int getPriceHealth(){
		// Returns the price of the next upgrade, or 0 once all are bought. With startHealth 3,
		// level 5 and three prices, it returns pricesHealth[2]; at level 6 it returns 0.
		// Resistance and physique follow the same scheme.
		if (levelHealth - startHealth >= pricesHealth.Length) {
			return 0;
		}
		return pricesHealth[levelHealth - startHealth];
	}

	public int getPriceResistance(){
		if (resistance - startResistance >= pricesResistance.Length) {
			return 0;
		}
		return pricesResistance[resistance - startResistance];
	}

	public int getPricePhysique(){
		if (levelPhysique - startPhysique >= pricesPhysique.Length) {
			return 0;
		}
		return pricesPhysique[levelPhysique - startPhysique];
	}

	void OnEnable(){
		loadPlayerLevels();
	}

	void OnDisable(){
		savePlayerLevels();
	}

	public void savePlayerLevels(){
		int index = this.GetComponent<UIItemCharacter>().characterID;
		PFSaveData.instance.saveValue ("plHealth_"+index, this.levelHealth);
		PFSaveData.instance.saveValue ("plResist_"+index, this.resistance);
		PFSaveData.instance.saveValue ("plPhysiq_"+index, this.levelPhysique);
	}

	public void loadPlayerLevels(){
		int index = this.GetComponent<UIItemCharacter>().characterID;
		// Saved values below the start value are raised to it, so a loaded level never falls under
		// the starting one.
		this.levelHealth = Mathf.Max (this.startHealth, PFSaveData.instance.getValue<int> ("plHealth_"+index));
		this.resistance = Mathf.Max (this.startResistance, PFSaveData.instance.getValue<int> ("plResist_"+index));
		this.levelPhysique = Mathf.Max (this.startPhysique, PFSaveData.instance.getValue<int> ("plPhysiq_"+index));
	}

	public bool isMaxHealth(){
		// A stat counts as maxed when the upgrades bought reach the price table's length, the same
		// point where its getPrice method returns 0.
		return this.levelHealth >= this.pricesHealth.Length+this.startHealth;
	}

	public int getRawHealth(){
		// Raw values count the upgrades bought, not the absolute level.
		return this.levelHealth-this.startHealth;
	}

	public int getRawResistance(){
		return this.resistance-this.startResistance;
	}

	public int getRawPhysique(){
		return this.levelPhysique-this.startPhysique;
	}

	public bool isMaxResistance(){
		return this.resistance >= this.pricesResistance.Length+this.startResistance;
	}

	public bool isMaxPhysique(){
		return this.levelPhysique >= this.pricesPhysique.Length+this.startPhysique;
	}
	
}
