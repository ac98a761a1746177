/*
 * Spawns objectToSpawn under the player's first child at the local offset, and destroys it after
 * timer seconds when timer is positive.
 */
using UnityEngine;

public class PickupInstantiate : PickupBase {

	public GameObject objectToSpawn;
	public float timer;
	public Vector3 offset;

	public override void onActivated ()
	{
		GameObject go = Instantiate(objectToSpawn, PFGameHandler.instance.player.transform.GetChild(0));
		if(timer > 0){
			Destroy(go, timer);
		}
		go.transform.localPosition = offset;
	}

}
