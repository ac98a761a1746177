/*
 * If saved cash is at least 250, spends 250 for +0.5 damage modifier and +0.2 acceleration, max
 * speed and jump strength. Otherwise nothing happens.
 */
using UnityEngine;

public class PickupPayToWin : PickupBase {

	public override void onActivated ()
	{
		if(SaveKeys.getCash() >= 250){
			SaveKeys.addCash(-250);
			PFGameHandler.instance.PLAYERDAMAGE_MODIFIER += 0.5f;
			PFGameHandler.instance.playerMovementComponent.Acceleration += 0.2f;
			PFGameHandler.instance.playerMovementComponent.MaxSpeed += 0.2f;
			PFGameHandler.instance.playerMovementComponent.JumpStrength += 0.2f;
		}
	}
}
