/*
 * Spawns objectToSpawn at position, or, when relativeToPlayer is set, moves it afterwards to the
 * player's position plus position.
 */
using UnityEngine;

public class PickupSpawnGameobject : PickupBase {

	[Header("Pickup related")]
	public GameObject objectToSpawn;
	public Vector3 position;
	public bool relativeToPlayer;

	public override void onActivated ()
	{
		GameObject go = Instantiate(objectToSpawn, position, Quaternion.identity);

		if(relativeToPlayer){
			go.transform.position = PFGameHandler.instance.player.transform.position + position;
		}
	}
}
