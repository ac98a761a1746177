/*
 * Rolls every pickup spawn point for a pickup phase. The phase ends when the player takes any
 * pickup: the other spawned pickups are removed and the stored Arena starts its next wave.
 */
using UnityEngine;

public class ArenaPickupHandler : MonoBehaviour {

	public ArenaPickupSpawn[] pickupSpawns;

	private Arena arena;

	public void rollPickups(Arena arena_) {
		foreach(ArenaPickupSpawn spawn in pickupSpawns) {
			spawn.rollPickup();
		}
		arena = arena_;
	}

	void OnEnable() {
		PFGameHandler.instance.pickupHandler.onPickupTaken += onPickupTaken;
	}

	void OnDisable() {
		PFGameHandler.instance.pickupHandler.onPickupTaken -= onPickupTaken;
	}

	public void onPickupTaken(PickupBase pickup) {
		foreach(ArenaPickupSpawn spawn in pickupSpawns) {
			spawn.destroyPickup(pickup);
		}
		arena.nextWave();
	}
}
