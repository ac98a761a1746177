/*
 * While active, heals the player by healAmount each time the statistics object reports an enemy
 * kill.
 */
using UnityEngine;
using System;

public class PickupHpOnKill : PickupBase {

	public float healAmount;

	void OnDisable(){
		// Unsubscribes only if activation actually subscribed.
		if(isActivated()){
			PFGameHandler.instance.statistikObject.EnemieKilledEvent -= Heal;
		}
	}

	public override void onActivated ()
	{
		PFGameHandler.instance.statistikObject.EnemieKilledEvent += Heal;
	}

	public void Heal(object source, EventArgs args){
		PFGameHandler.instance.playerHP.ApplyHeal(healAmount, null);
	}
}
