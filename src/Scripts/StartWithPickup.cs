using UnityEngine;

public class StartWithPickup : MonoBehaviour {

	[SerializeField]
	private PickupBase[] pickups;

	public void Start(){
		foreach (PickupBase pickup in pickups) {
			PickupBase buffer = GameObject.Instantiate<PickupBase>(pickup);
			buffer.activatePickup(false);
		}
	}
}
