/*
 * Once activated, each hit on the player from an object tagged Enemy deals 4 damage back to it,
 * credited to the player.
 */
using UnityEngine;

public class PickupCactusVest : PickupBase {

	public override void onActivated ()
	{
		PFGameHandler.instance.playerHP.HitEvent += OnHit;
	}

	void OnDisable(){
		PFGameHandler.instance.playerHP.HitEvent -= OnHit;
	}

	void OnHit(object source, HitpointsEventArgs args){
		if (args.source.tag == "Enemy"){
			args.source.GetComponent<Hitpoints>().ApplyDamage(4, PFGameHandler.instance.player.gameObject);
		}
	}
}
