/*
 * Adds aditionalDamage to the global player damage modifier and aditionalSpray to the spray of
 * each equipped bullet weapon.
 */
using UnityEngine;

public class PickupStubbi : PickupBase {

	public float aditionalDamage;
	public float aditionalSpray;

	public override void onActivated ()
	{
		PFGameHandler.instance.PLAYERDAMAGE_MODIFIER += aditionalDamage;

		// Weapons of other types get no spray change.
		if(PFGameHandler.instance.player.getPrimaryWeapon() is WeaponBullet){
			((WeaponBullet)PFGameHandler.instance.player.getPrimaryWeapon())
				.sprayValue += aditionalSpray;
		}

		if(PFGameHandler.instance.player.getSecondaryWeapon() is WeaponBullet){
			((WeaponBullet)PFGameHandler.instance.player.getSecondaryWeapon())
				.sprayValue += aditionalSpray;
		}
	}
}
