/*
 * Runs an arena match as a cycle of waves. After a short delay each wave spawns its mobs through
 * spawn places or the helicopter and counts them in enemiesLeft. OnEnemyDeath, which is hooked to
 * every spawned mob, pays cash and decides what comes next. Every itemSpawnIntervall-th wave is
 * followed by a pickup phase, and taking a pickup calls nextWave; otherwise the next wave starts
 * at once, with extraHP growing every tenth wave. Saved upgrade levels raise player damage, ammo
 * and health once the player spawns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Arena : MonoBehaviour {
	
	[Header("Configuration")]
	public Wave[] waves;
	public ArenaMobSpawnPlace[] mobSpawnPlaces;
	public ArenaPickupHandler itemSpawnHandler;
	public GameObject ammoPickup;
	public Transform[] ammoPickupPositions;
	public ArenaCanvas arenaCanvasScript;
	public GameObject[] pickupBlacklist;

	public int itemSpawnIntervall;
	public int cashPerKill;
	public int killCashIncreasePerShopUpgrade;
	[Header("In Arena")]
	public float arenaTimer;
	public int currentWave;
	private int enemiesKilled;
	public int enemiesLeft;


    private int cashEarned;
	private int pixelCoinsEarned;

	[Header("Optional Objects")]
	public ArenaHelicopter helicopter;
	public GameObject mobParachute ;
	/// <summary>
	/// Hit points added to every mob spawned from now on; raised in OnEnemyDeath and read by spawn
	/// places and the helicopter.
	/// </summary>
	[HideInInspector] public float extraHP;


	void Start () {
		PFGameHandler.instance.levelType = PFGameHandler.LEVELTYPE.ARENA;
		StartCoroutine(duringWave());
		arenaCanvasScript = GameObject.Find("ArenaCanvas").GetComponent<ArenaCanvas>();
		extraHP = 0f;
		PFGameHandler.instance.currentArena.cashEarned = 0;
	}

	void OnEnable() {
		PFGameHandler.instance.onPlayerSpawned += Instance_onPlayerSpawned;
	}

	void OnDisable() {
		PFGameHandler.instance.onPlayerSpawned -= Instance_onPlayerSpawned;
	}

	private void Instance_onPlayerSpawned(PFPlayerController p) {
		StartCoroutine(handleUnlocks());
	}

	IEnumerator handleUnlocks() {
		// Waits one frame after the spawn event before it reads the player's weapon and hitpoints.
		yield return null;
		// Example: a saved arenaDamageMult of 4 gives 1 + 4 * 0.05 = 1.2.
		PFGameHandler.instance.PLAYERDAMAGE_MULTIPLIER = 1 + PFSaveData.instance.getValue<int>("arenaDamageMult") * 0.05f;
		Weapon wpn = PFGameHandler.instance.player.getPrimaryWeapon();
		if(wpn is WeaponBullet && wpn.identifier != "cbow" && wpn.identifier != "flamethrower" && wpn.identifier != "pixelblaster") {
			// Example: maxAmmo 40 with arenaBulletHelp 2 adds (int)(40 * 0.15 * 2) = 12 to both
			// maximum and current ammo.
			int bulletIncrease = (int)(((WeaponBullet)wpn).maxAmmo * 0.15f * PFSaveData.instance.getValue<int>("arenaBulletHelp"));
			((WeaponBullet)wpn).maxAmmo += bulletIncrease;
			((WeaponBullet)wpn).Ammo += bulletIncrease;
		} 
		int ehp = PFSaveData.instance.getValue<int>("arenaExtraHP");
		PFGameHandler.instance.playerHP.maxHitpoints += ehp;
		PFGameHandler.instance.playerHP.hitpoints += ehp;
		GameObject.Find("HealthBar").GetComponent<HealthBarHandler>().UpdateHp();
	}

	IEnumerator duringWave() {
		yield return new WaitForSeconds(2f);
		arenaCanvasScript.updateWave(currentWave);
		PFGameHandler.instance.currentArena.currenWave = currentWave;
		// Reset before spawning because spawnWaveMobs counts each mob back up.
		enemiesLeft = 0;
		if(currentWave < waves.Length) {
			spawnWaveMobs(currentWave);
		} else {
			// Past the last authored wave, random waves are combined: at least two, and with 10
			// waves defined, wave 35 spawns 35 / 10 = 3 random waves.
			for(int k = 0; k < Mathf.Max(2, currentWave / waves.Length); k++) {
				spawnWaveMobs(Random.Range(0, waves.Length));
			}
		}
	}

	void spawnWaveMobs(int wave) {
		foreach(GameObject mob in waves[wave].mobs) {
			// Wave indices 3, 7, 11 and so on go to the helicopter when one is set, except from
			// the second-to-last authored wave onward; here the helicopter only queues the mobs.
			if(helicopter && (wave+1) % 4 == 0 && currentWave < waves.Length-1) {
				helicopter.gameObject.SetActive(true);
				helicopter.addToQueue(mob, this);
			} else {
				ArenaMobSpawnPlace spawnPlace = mobSpawnPlaces[Random.Range(0, mobSpawnPlaces.Length)];
				spawnPlace.spawnMob(mob, this, mobParachute, extraHP);
			}
			enemiesLeft++;
		}
	}

	IEnumerator duringPickup() {
		yield return new WaitForSeconds(1.5f);
		itemSpawnHandler.rollPickups(this);

		foreach(Transform t in ammoPickupPositions) {
			Instantiate(ammoPickup, t.position, Quaternion.identity);
		}
	}

	public void nextWave() {
		currentWave++;
		StartCoroutine(duringWave());
	}

	public int getCashPerKill() {
		return cashPerKill + (killCashIncreasePerShopUpgrade * PFSaveData.instance.getValue<int>("cashperkill"));
	}


	#region Events

	public void OnEnemyDeath(object source, DeathEventArgs args) {
		enemiesLeft--;
		PFGameHandler.instance.currentArena.cashEarned += getCashPerKill();
		SaveKeys.addCash(getCashPerKill());
		arenaCanvasScript.updateKills(++enemiesKilled);
		PFGameHandler.instance.currentArena.currentKills = enemiesKilled;
		if(enemiesLeft <= 0) {
			// With itemSpawnIntervall 5, waves 5, 10 and 15 lead to a pickup phase instead of an
			// increment, and above wave 100 the interval doubles to 10. In that case currentWave
			// is advanced later by nextWave.
			if(currentWave != 0 && currentWave % (currentWave > 100 ? itemSpawnIntervall*2 : itemSpawnIntervall) == 0) {
				StartCoroutine(duringPickup());
			} else {
				currentWave++;
				// Every tenth wave adds 2 HP to later mobs, plus currentWave / 30 beyond wave 75;
				// at wave 90 that is 90 / 30 = 3 more, 5 in total.
				if(currentWave % 10 == 0) {
					if(currentWave > 75) {
						extraHP += (currentWave / 30f);
					}
					extraHP += 2f;
					arenaCanvasScript.showMoreHP();
				}
				StartCoroutine(duringWave());
			}
		}
	}
	#endregion

	#region Editor Stuff
	[System.Serializable]
	public struct Wave {
		public GameObject[] mobs; 
	}

	/// <summary>
	/// removeWave and addWave rebuild the array through a List, since an array cannot change size.
	/// </summary>
	public void removeWave(int index) {
		var x = new List<Wave>(waves);
		x.RemoveAt(index);
		waves = x.ToArray();
	}

	public void addWave(int index) {
		var x = new List<Wave>(waves);
		x.Insert(index, new Wave());
		waves = x.ToArray();
	}

	public void addEnemyToWave(GameObject g, int currentWave) {
		// A new Wave has a null mobs array, so the first enemy added creates a one-element array.
		if(waves[currentWave].mobs == null) {
			waves[currentWave].mobs = new GameObject[1];
			waves[currentWave].mobs[0] = g;
		} else {
			var l = new List<GameObject>(waves[currentWave].mobs);
			l.Add(g);
			waves[currentWave].mobs = l.ToArray();
		}
	}

	public void removeEnemyFromWave(GameObject g, int currentWave) {
		var l = new List<GameObject>(waves[currentWave].mobs);
		l.Remove(g);
		waves[currentWave].mobs = l.ToArray();
	}
	#endregion
}
