/*
 * At startup, instantiates each configured pickup and calls activatePickup on it with false.
 */
using UnityEngine;

public class StartWithPickup : MonoBehaviour {

	[SerializeField]
	private PickupBase[] pickups;

	public void Start(){
		foreach (PickupBase pickup in pickups) {
			GameObject.Instantiate<PickupBase>(pickup).activatePickup(false);
		}
	}
}
