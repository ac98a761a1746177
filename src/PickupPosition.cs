/*
 * Spawns either forcePickup or a random valid pickup from the handler's list at this point.
 * spawnedPickups is static, so pickups without allowMultiple appear at most once across all
 * positions.
 */
using UnityEngine;
using System.Collections.Generic;

public class PickupPosition : MonoBehaviour {

	public GameObject forcePickup;

	public static HashSet<int> spawnedPickups = new HashSet<int>();

	void Start(){
		if(forcePickup){
			Instantiate(forcePickup, transform.position, Quaternion.identity);
		}else{
			tryRoll();
		}
	}

	public void tryRoll(){
		PickupHandler handler = PFGameHandler.instance.pickupHandler;
		int index = Random.Range(0, handler.pickups.Length);
		// Rerolls recursively until it picks a valid index not yet taken.
		if(!handler.pickups[index].isValid() || spawnedPickups.Contains(index)){
			tryRoll();
			return;
		}

		if(!handler.pickups[index].allowMultiple){
			spawnedPickups.Add(index);
		}

		Instantiate(handler.pickups[index], transform.position, Quaternion.identity);
	}
}
