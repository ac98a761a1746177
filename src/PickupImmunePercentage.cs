/*
 * After each hit on the player, with a percent chance, makes the player immune to the next hit.
 */
using UnityEngine;

public class PickupImmunePercentage : PickupBase {

	public float percent;

	public override void onActivated ()
	{
		PFGameHandler.instance.playerHP.HitEvent += OnHit;
	}

	void OnDisable(){
		// Skips unsubscribing when the player's hitpoints component is gone.
		if(PFGameHandler.instance.playerHP)
		PFGameHandler.instance.playerHP.HitEvent -= OnHit;
	}

	void OnHit(object source, HitpointsEventArgs args){
		if (Random.value > 1f - (percent / 100)){
			PFGameHandler.instance.playerHP.nextHitImmune = true;
		}
	}

	
}
