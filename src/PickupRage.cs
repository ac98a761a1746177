/*
 * Sets the damage multiplier to 1 + percent/100 for time seconds, e.g. 1.5 for percent 50. It then
 * restores the earlier value and removes the pickup.
 */
using UnityEngine;

public class PickupRage : PickupBase {

	public float percent;
	public float time;

	float previousMultiplier;

	public override void onActivated ()
	{
		previousMultiplier = PFGameHandler.instance.PLAYERDAMAGE_MULTIPLIER;
		PFGameHandler.instance.PLAYERDAMAGE_MULTIPLIER = 1 + (percent / 100);

		Invoke ("Reset", time);
	}

	void Reset(){
		PFGameHandler.instance.PLAYERDAMAGE_MULTIPLIER = previousMultiplier;

		Remove();
	}
}
