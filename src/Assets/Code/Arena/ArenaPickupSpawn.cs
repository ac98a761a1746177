/*
 * Fills one arena spawn point with either a fixed forcePickup or a random pickup from
 * PFGameHandler's PickupHandler list. The static spawnedPickups set is shared by all spawn points,
 * so a pickup that does not allow multiples cannot be rolled at two points at once. Its index is
 * removed from the set again when that pickup is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaPickupSpawn : MonoBehaviour {

	public static HashSet<int> spawnedPickups = new HashSet<int>();
	public GameObject forcePickup;
	public GameObject spawnedPickup;
	private int lastTmpId;
    public Arena arenaReference;

	public void rollPickup() {
        if(forcePickup) {
            spawnedPickup = Instantiate(forcePickup, transform.position, Quaternion.identity);
        } else {
			tryRoll();
		}
	}

    private void tryRoll() {
		PickupHandler handler = PFGameHandler.instance.pickupHandler;
        // Rerolls recursively until it finds a valid, unused, non-blacklisted index; the return
        // after a blacklisted hit stops this outer call from also spawning.
        lastTmpId = Random.Range(0, handler.pickups.Length);
        if (!handler.pickups[lastTmpId].isValid() || spawnedPickups.Contains(lastTmpId)) {
            tryRoll();
        } else {
			if(arenaReference) {
                foreach (GameObject g in arenaReference.pickupBlacklist) {
                    if (handler.pickups[lastTmpId] == g.GetComponent<PickupBase>()) {
                        tryRoll();
						return;
                    }
                }
            }
            if(!handler.pickups[lastTmpId].allowMultiple) {
				spawnedPickups.Add(lastTmpId);
			}
			spawnedPickup = Instantiate(handler.pickups[lastTmpId].gameObject, transform.position, Quaternion.identity);
		}
    }

	public void destroyPickup(PickupBase pickup) {
		// Only pickups other than the one just taken are destroyed and have their index freed.
		if(spawnedPickup.GetComponent<PickupBase>() != pickup) {
			spawnedPickups.Remove(lastTmpId);
			Destroy(spawnedPickup);
		}
	}
}
